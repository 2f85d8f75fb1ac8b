/*
 * Shows a web view with a busy indicator: while a navigation is under way the view is hidden and
 * the spinner runs, and the reverse happens once it completes. Tapping the gesture target makes
 * the login page the new navigation root.
 */
using System;
using GarmeNix.Helper;
using GarmeNix.UserPreferences;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPage : ContentPage
    {
        public PrivacyPage()
        {
            InitializeComponent();
        }

        private void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            try
            {
                webView.IsVisible = false;
                actInd.IsVisible = true;
                actInd.IsRunning = true;
            }
            catch (Exception ex)
            {
                // On failure the spinner is stopped and hidden so it does not stay on screen.
                actInd.IsVisible = false;
                actInd.IsRunning = false;
            }
        }

        private void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {
            try
            {
                webView.IsVisible = true;
                actInd.IsVisible = false;
                actInd.IsRunning = false;

            }
            catch (Exception ex)
            {
                actInd.IsVisible = false;
                actInd.IsRunning = false;
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new LoginPage());
        }

    }
}
