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
            request.Parameters.Add(new VFXParameter(VFXParameters.OperatingSystem, DeviceInfo.Platform));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }


        #endregion

        #region Review
        internal void GetAccountAnaltyicsHistory(int lastDays, VertexAnalyticsViewModel vertexAnalyticsViewModel)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetTradesHistoryFirst,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    if (s.ResultCode > 0)
                    {
                        VFXToken lastToken = new VFXToken();
                        // TryGetValue sets lastToken to null when the user has no token, so the
                        // new VFXToken created above does not survive.
                        LocalTokensDictionary.TryGetValue(Username, out lastToken);
                        var decryptedParams = lastToken.DecryptServerParameters(s.ResultParams);
                        Device.BeginInvokeOnMainThread(new Action(() =>
                        {
                            vertexAnalyticsViewModel.ReceiveAnalytics(decryptedParams);
                        }));

                    }
                })
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, AccountSelectionUC.SelectedAccount.AccountID));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, VFXTag.CloseTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAdditionalCount, lastDays));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        internal void GetAccountAnaltyicsHistoryInChart(int lastDays, AnalyticsViewModel analyticsviewmodel)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetTradesHistoryFirst,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    if (s.ResultCode > 0)
                    {
                        VFXToken lastToken = new VFXToken();
                        LocalTokensDictionary.TryGetValue(Username, out lastToken);
                        var decryptedParams = lastToken.DecryptServerParameters(s.ResultParams);
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            analyticsviewmodel.RecieveCallback(decryptedParams);
                        });

                    }
                })
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, AccountSelectionUC.SelectedAccount.AccountID));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, VFXTag.CloseTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAdditionalCount, lastDays));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        internal void GetChartHistory(long symbolid, int period, string fromdate, string todate, WebChartViewModel webchartviewmodel, bool getHalfTick)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    Debug.WriteLine("one");
                    // The toast is shown only for this exact error text. The chart handler is
                    // still called with whatever params came back.
                    if(s.ErrorCode== "Error While Retreiving Data.")
                    {
                        App.Toast("Error While Retreiving Data");
                    }
                    webchartviewmodel.RecieveChartHistory(s.ResultParams, symbolid, getHalfTick);
                })
            };
            // Parameters are packed as "GetChartHistory;symbol;period;from;to". For example,
            // symbol 5 and period 60 give "GetChartHistory;5;60;from;to".
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetChartHistory;" + symbolid.ToString() + ";" + period.ToString() + ";" + fromdate + ";" + todate));
            Queue.Enqueue(request);
            SendToServer();

        }

        internal void GetHalfTick(long symbolid, int period, string todate, WebChartViewModel webchartviewmodel)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    webchartviewmodel.RecieveHalfTick(s.ResultParams, symbolid);
                })
            };
            // A from field of "1" is sent in place of a date.
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetChartHistory;" + symbolid.ToString() + ";" + period.ToString() + ";1;" + todate));
            Queue.Enqueue(request);
            SendToServer();
        }

        internal void GetChartHistory(long symbolid)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    if (s != null)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            SingleTranslationViewModel languageLoad = new SingleTranslationViewModel();
                            await languageLoad.RecieveLanguage(s.ResultParams?.Trim());
                            // Expects a popup to be open. PopupStack[0] throws if the stack is
                            // empty.
                            ContentPage currentPage = MobileUtils.GetChildren(PopupNavigation.Instance.PopupStack[0]) as ContentPage;
                            ((StackLayout)currentPage.Content).BindingContext = null;
                            ((StackLayout)currentPage.Content).BindingContext = languageLoad;
                        });

                    }

                })
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetChartHistory;" + symbolid.ToString() + ";1"));
            Queue.Enqueue(request);
            SendToServer();

        }

        public void CreateAlert(string SymId, string Condition, string Price, int alertType)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.CreateAlert,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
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
            request.Parameters.Add(new VFXParameter(VFXParameters.AlertType, alertType));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }
    }
}
