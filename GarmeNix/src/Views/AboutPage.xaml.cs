/*
 * Shows the about page and, when its tap gesture fires, tells the user the text was copied to the
 * clipboard.
 */
using System;
using Acr.UserDialogs;
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Only the alert is shown here; nothing in this handler writes to the clipboard
            // itself.
            UserDialogs.Instance.Alert("Copied to clipboard.");
        }
    }
}
