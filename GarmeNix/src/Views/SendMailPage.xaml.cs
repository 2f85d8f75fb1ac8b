/*
 * Composes a message whose Subject follows the chosen department and an optional sender type.
 * Choosing a department checks connectivity, copies the department name into Subject and reveals
 * the editor. For "Deposit" it first fetches bank accounts from the portal API; when the reply has
 * no error, it shows and focuses the sender-type picker. Choosing a sender type then adds it to
 * the front of Subject.
 */
using Plugin.Connectivity.Abstractions;
using RestSharp;
using System;
using GarmeNix.Helper;
using GarmeNix.ResponseCallbackProcessorController;
using GarmeNix.Validators;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendMailPage : ContentPage
    {
        public SendMailPage()
        {
            InitializeComponent();
            Subject.Text = Empty.StringValue;
        }
        public SendMailPage(string username, string subject)
        {
            InitializeComponent();
            Username.Text = username;
            Subject.Text = subject;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        private async void pickerDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                HelperConstants.IsConnected = true;
                try
                {
                    HelperConstants.IsConnected = true;
                    // If the connectivity check throws, the empty catch leaves NetworkAccess at
                    // whatever value it last held.
                    HelperConstants.NetworkAccess = await UserPreference.CheckConnectivity();
                }
                catch { }

                if (HelperConstants.NetworkAccess)
                {
                    Subject.Text = pickerDepartment.SelectedItem.ToString();
                    if (pickerDepartment.SelectedItem.ToString() == "Deposit")
                    {
                        busyIndicator.IsVisible = true;
                        // Awaits GET System/GetBankAccounts through the shared RestConnect client
                        // while the busy indicator is shown.
                        var response = await HelperConstants.RestConnect.VFXPortalAPI(true, Method.GET, $"System/GetBankAccounts", null).ExecuteAsync();
                        if (response != null)
                        {
                            busyIndicator.IsVisible = false;
                            var bankAccountsDepositCallback = BankAccountsDepositCallback.InitiateBankAccountDepositCallback(response.Content);
                            // A null Error means success; otherwise only the first error's
                            // description is shown.
                            if (bankAccountsDepositCallback.Error == null)
                            {
                                pickerSenderType.IsVisible = true;
                                pickerSenderType.Focus();
                            }
                            else
                            {
                                await DisplayAlert(Constants.Server_Response, $"{bankAccountsDepositCallback.Error[0].Desc}", "Cancel");
                            }
                        }
                        else
                        {
                            await DisplayAlert(Constants.Server_Response, Constants.ServceCommunicationFail, "Cancel");
                        }
                    }
                    else
                    {
                        // Any other department hides the sender picker, so a sender type is
                        // offered only for deposits.
                        pickerSenderType.IsVisible = false;
                    }
                    // Reached after the deposit lookup whether or not it succeeded, so the editor
                    // appears after any online department choice that raises no exception.
                    Editor.IsVisible = true;
                }
                else
                {
                    await DisplayAlert(Constants.No_Connection, Constants.No_internet, "Cancel");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the API call or from parsing its reply, is
                // reported with its message.
                await DisplayAlert("Error", $"{ex.Message}", "Cancel");
            }
        }

        private void pickerSenderType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Adds to the front of the current Subject: with "Deposit" set, choosing "Bank" gives
            // "Bank, Deposit".
            Subject.Text = pickerSenderType.SelectedItem.ToString() + ", " + Subject.Text;
        }

        public static void ShowKeyboard(View pView)
        {
            pView.Focus();
        }

        private void CustomEntry_Focused(object sender, FocusEventArgs e)
        {
            // Highlights the first underline and greys the other three, marking which field has
            // focus.
            entryLine1.BackgroundColor = Color.FromHex("#00BCD4");
            entryLine2.BackgroundColor = Color.FromHex("#707070");
            entryLine3.BackgroundColor = Color.FromHex("#707070");
            entryLine4.BackgroundColor = Color.FromHex("#707070");
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {

        }
    }
}
