/*
 * Backs an account-funding flow. The constructor prepares a REST client for a fixed base address
 * and JSON settings that use camel-case property names. ChargeCommand opens an action sheet of
 * funding methods. Only the Visa choice goes on to prompt for a deposit amount; every other choice
 * ends the flow there. OnCallBack clears Amount.
 */
using System;
using System.Net.Mail;
using GarmeNix.Responses;
using RestSharp;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using GarmeNix.Views;
using Xamarin.Forms;
using System.Windows.Input;
using GarmeNix.ViewModels;
using Acr.UserDialogs;

namespace GarmeNix.ViewsModels
{
    public partial class ChargeAccountViewModel : BaseViewModel
    {
        String mail;

        /// <summary>
        /// The property is write-only, and each set goes through the base class's SetProperty with
        /// the mail field.
        /// </summary>
        public string Mail
        {
            set { SetProperty(ref mail, value); }
        }

        bool hasemailerror;

        public bool HasEmailError
        {
            set { SetProperty(ref hasemailerror, value); }
        }

        bool hasamounterror;

        public bool HasAmountError
        {
            set { SetProperty(ref hasamounterror, value); }
        }

        public decimal AmountValue
        {
            set { SetProperty(ref _AmountValue, value); }
        }

        public ICommand ChargeCommand { get; }

        RestClient client;
        JsonSerializerSettings settings;

        internal Account account;

        public ChargeAccountViewModel() : base()
        {
            client = new RestClient(new Uri("https://api-demo.ceca.eu/"));
            settings = new JsonSerializerSettings();
            settings.ContractResolver = new CamelCasePropertyNamesContractResolver();

            // The command is offered only while IsBusy is false. Charge takes no parameter, so any
            // command parameter the view binds is ignored.
            ChargeCommand = new Command(Charge, () => !IsBusy);
        }

        private void Charge()
        {
           StartPaymentProcess();
        }

        /// <summary>
        /// Because this method is async void, Charge returns as soon as the first dialog is shown.
        /// An exception thrown after an await is not returned to Charge.
        /// </summary>
        async void StartPaymentProcess()
        {
            var action = await _userDialogs.ActionSheetAsync(
                       title: "Account Fund"
                   , cancel: "Cancel"
                 , destructive: "Card Info Required"
                   , buttons: new string[] { "Fund Via Visa", "Fund Via Paypal", "Fund Via BTC", "Fund Via Crypto", "Fund Via Wire Transfer", });

            // ActionSheetAsync yields the chosen button's text, so this test must match the Visa
            // button label exactly. If the label is renamed without updating this string, the
            // prompt is skipped.
            if (action == "Fund Via Visa")
            {
                var config = new PromptConfig()
                {
                    Title = "Fund your Account",
                    Message = "Enter the amount you wish to deposit\nCrypto, Card and Wire at your service.",
                    CancelText = "cancel",
                    OkText = "accept",
                    Placeholder = "123456"
                };

                var info = await _userDialogs.PromptAsync(config);

            }
        }

        public override void OnCallBack()
        {
            this.Amount = null;
        }

    }
}
