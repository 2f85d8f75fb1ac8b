/*
 * A disclaimer page whose close button follows the checkbox. The checked state sets whether charts
 * are hidden. A tap schedules the move to the tab page 3.2 seconds later, at most one pending move
 * at a time.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DisclaimerPage : ContentPage
    {
        bool pushScheduled;

        public DisclaimerPage()
        {
            InitializeComponent();
            // The page binds to itself, so markup bindings resolve against its own properties.
            BindingContext = this;
            NavigationPage.SetHasNavigationBar(this, false);
            checkBox.PropertyChanged += checkBox_PropertyChanged;
        }

        #region UIListeners
        void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                progressBar.ProgressColor = Color.FromHex("#FFFF8F00");
            }
            else
            {
                progressBar.ProgressColor = Color.FromHex("#FFFF8F00");
                // Outside Android, the web view's height is set to 350 on phones and 750 on other
                // device types.
                svWebView.HeightRequest = Device.Idiom == TargetIdiom.Phone ? 350 : 750;
            }

            progressBar.IsVisible = true;
        }

        void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                progressBar.ProgressColor = Color.FromHex("#FFFF8F00");
            }
            else
            {
                progressBar.ProgressColor = Color.FromHex("#FFFF8F00");
                svWebView.HeightRequest = Device.Idiom == TargetIdiom.Phone ? 350 : 750;
            }

            progressBar.IsVisible = false;
        }

        void checkBox_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs on every property change of the checkbox, not only on changes to `IsChecked`.
            btnClose.IsEnabled = checkBox.IsChecked;
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // `HideChart` is updated on every tap, even when a push is already pending.
            if (checkBox.IsChecked == false)
            {
                SettingsModel.HideChart = true;
            }
            else
            {
                SettingsModel.HideChart = false;
            }

            // Moves on to the tab page 3.2 seconds later on the UI context. Only one push is
            // scheduled at a time.
            if (pushScheduled)
                return;
            pushScheduled = true;
            Task.Delay(TimeSpan.FromSeconds(3.2f))
                .ContinueWith(t => AcceptButton_Clicked(this, null), TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Clears the guard before pushing, so a later tap can schedule again.
        /// </summary>
        void AcceptButton_Clicked(object sender, EventArgs e)
        {
            btnClose.IsEnabled = checkBox.IsChecked;
            pushScheduled = false;
            NavigationService.PushToTabpage();
        }
        #endregion
    }
}
