/*
 * Opens the account-creation portal: the button reads the VFXPortalDomain setting, shows an error
 * alert when it equals Empty.StringValue, and otherwise hands the address to the platform's URI
 * handler.
 */
using Plugin.Connectivity.Abstractions;
using RestSharp;
using System;
using GarmeNix.Helper;
using GarmeNix.ResponseCallbackProcessorController;
using GarmeNix.UserPreferences;
using GarmeNix.Validators;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestCreateAccountPage : ContentPage
    {
        public RequestCreateAccountPage()
        {
            InitializeComponent();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    string _VFXPortalDomain =  await UserPreferenceService.GetSettingsAsync("VFXPortalDomain");
                    if (_VFXPortalDomain == Empty.StringValue)
                    {
                        await DisplayAlert("Error", $"Error", "Cancel");
                        return;
                    }
                    // new Uri throws on a malformed address; the inner catch absorbs that, so
                    // nothing opens and no alert appears.
                    Device.OpenUri(new Uri(_VFXPortalDomain));
                }
                catch { }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
