/*
 * Each request here is built the same way. A ClientRequest carries the command, a callback for the
 * reply and its parameters. It is put on the session's Queue, and SendToServer is called after it,
 * so the request is already waiting when sending starts. Replies come back only through those
 * callbacks. The payment reply goes unchanged to its view model, the chart reply rebinds the open
 * popup's page, and each alert reply is read as an OperationResult, reloads the alert list on the
 * UI thread and shows a toast.
 */
using System;
using System.Diagnostics;
using GarmeNix.ViewModels;
using GarmeNix.ViewsModels;
using VFXConnections;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// ClientSession's requests whose replies go to the payment, analytics, chart, translation and
    /// alert screens' view models.
    /// </summary>
    public partial class ClientSession
    {
        #region Online Payment
        /// <summary>
        /// The view model passed in is captured by the callback and receives the reply, whatever it
        /// holds, once the server answers.
        /// </summary>
        internal void OnlinePaymentRequest(long clientid, long accountid, decimal amount, string description, ChargeAccountViewModel chargeAccountViewModel)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.OnlinePayment,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    chargeAccountViewModel.ReceiveCallBack(s);
                })
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.ClientID, clientid));
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, accountid));
            request.Parameters.Add(new VFXParameter(VFXParameters.Amount, amount));
            request.Parameters.Add(new VFXParameter(VFXParameters.Description, description));
            // DeviceInfo.Platform names the running platform, such as Android or iOS.
            request.Parameters.Add(new VFXParameter(VFXParameters.OperatingSystem, DeviceInfo.Platform));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }


        #endregion

        internal void GetChartHistory(long symbolid)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // Without a reply nothing changes on screen.
                    if (s != null)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // The reply's trimmed parameters go into a new
                            // SingleTranslationViewModel, which then becomes the page's binding
                            // context.
                            SingleTranslationViewModel languageLoad = new SingleTranslationViewModel();
                            await languageLoad.RecieveLanguage(s.ResultParams?.Trim());
                            // Takes the first popup on the stack and expects it to hold a
                            // ContentPage whose content is a StackLayout; with no popup open, or
                            // with other content, this line or the next throws inside the
                            // UI-thread action.
                            ContentPage currentPage = MobileUtils.GetChildren(PopupNavigation.Instance.PopupStack[0]) as ContentPage;
                            ((StackLayout)currentPage.Content).BindingContext = null;
                            ((StackLayout)currentPage.Content).BindingContext = languageLoad;
                        });

                    }

                })
            };
            // The request is one text of three parts joined by semicolons: for symbol id 42 it
            // reads "GetChartHistory;42;1".
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetChartHistory;" + symbolid.ToString() + ";1"));
            Queue.Enqueue(request);
            SendToServer();

        }

        /// <summary>
        /// The symbol id, condition and price travel as the caller's text, unchecked here; only the
        /// alert type is a number.
        /// </summary>
        public void CreateAlert(string SymId, string Condition, string Price, int alertType)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.CreateAlert,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // The reply becomes a success or failure result; on success the alert list
                    // reloads while the toast with the server's message shows at once, without
                    // waiting for the reload.
                    var result = CSharp.OperationResult.OperationResult<AlertResult>.Create(s);
                    if (result.Success)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await AlertViewModel.Locator.Market.Load();
                        });
                        App.Toast(result.SuccessMessage);
                    }
                    else
                        App.Toast(result.ErrorMessage);
                })
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymId));
            request.Parameters.Add(new VFXParameter(VFXParameters.Condition, Condition));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.AlertType, alertType));
            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        public void UpdateAlert(string ID, string SymId, string Condition, string Price, int AlertType)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.UpdateAlert,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // The reply is handled as in CreateAlert.
                    var result = CSharp.OperationResult.OperationResult<AlertResult>.Create(s);
                    if (result.Success)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await AlertViewModel.Locator.Market.Load();
                        });
                        App.Toast(result.SuccessMessage);
                    }
                    else
                        App.Toast(result.ErrorMessage);
                })
            };
            // An update names the alert by ID and resends all its fields, while a delete needs
            // only the ID, condition and type.
            request.Parameters.Add(new VFXParameter(VFXParameters.ID, ID));
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymId));
            request.Parameters.Add(new VFXParameter(VFXParameters.Condition, Condition));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.AlertType, AlertType));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        public void DeleteAlert(string ID, string Condition, string alertType)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DeleteAlert,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // Handled as for created and updated alerts.
                    var result = CSharp.OperationResult.OperationResult<AlertResult>.Create(s);
                    if (result.Success)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await AlertViewModel.Locator.Market.Load();
                        });
                        App.Toast(result.SuccessMessage);
                    }
                    else
                        App.Toast(result.ErrorMessage);
                })
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.ID, ID));
            request.Parameters.Add(new VFXParameter(VFXParameters.Condition, Condition));
            // Here the alert type goes as the text given, not as a number as in the create and
            // update requests.
            request.Parameters.Add(new VFXParameter(VFXParameters.AlertType, alertType));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }
    }
}
