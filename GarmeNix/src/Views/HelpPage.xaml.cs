/*
 * A help page that shows web content with a progress bar while loading, sizes the web view outside
 * Android, and opens a mail form to a fixed support address when tapped.
 */
using System;
using GarmeNix.Interfaces;
using GarmeNix.Models;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class HelpPage : Xamarin.Forms.ContentPage
    {
        public HelpPage()
        {
            InitializeComponent();
        }

        #region UIListners
        void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                progressBar.ProgressColor = Color.FromHex("#FFFF8F00");
            }
            else
            {
                progressBar.ProgressColor = Color.FromHex("#FFFF8F00");
                // Outside Android, the web view's height is set to 350 on phones and 700 on other
                // device types.
                svWebView.HeightRequest = Device.Idiom == TargetIdiom.Phone ? 350 : 700;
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
                svWebView.HeightRequest = Device.Idiom == TargetIdiom.Phone ? 350 : 700;
            }

            progressBar.IsVisible = false;
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The company name from the settings model is passed in the first and third arguments,
            // around the fixed address.
            SettingsModel.DeviceService.ShowMail(VertexPortalViewModel.SettingsModel.CompanyInfo.CompanyName, "portalsupport@portal.example", VertexPortalViewModel.SettingsModel.CompanyInfo.CompanyName);
        }

        #endregion
    }
}
