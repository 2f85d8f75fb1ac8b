/*
 * Shows the given URL in a web view, displays a progress bar while a page loads, and closes the
 * page by popping it off the navigation stack when the back area is tapped.
 */
using System;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    public partial class CreateAccountPage : Xamarin.Forms.ContentPage
    {
        public CreateAccountPage(string URL)
        {
            InitializeComponent();
            webView.Source = URL;
        }

        #region UIListners
        void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            progressBar.IsVisible = true;
        }

        void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {
            progressBar.IsVisible = false;
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        #endregion
    }
}
