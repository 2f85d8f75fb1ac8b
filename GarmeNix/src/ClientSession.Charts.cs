/*
 * Sends the analytics and chart screens' history requests through the session's queue. Each method
 * builds a ClientRequest with a command, a callback and parameters, enqueues it and calls
 * SendToServer, so replies come back in queue order. The two analytics requests use the selected
 * account and decrypt the reply with the user's login token before handing it to their view model
 * on the main thread. The chart requests pack their arguments into one semicolon-separated string
 * and pass the reply's parameters on as received.
 */
using System;
using System.Diagnostics;
using GarmeNix.ViewModels;
using GarmeNix.ViewsModels;
using VFXConnections;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// ClientSession's requests whose replies go to the analytics and chart screens' view models
    /// (moved out of ClientSession.Screens.cs, whose other requests wait for their view models).
    /// </summary>
    public partial class ClientSession
    {
        #region Review
        /// <summary>
        /// lastDays is sent as the download count with the close tag, so only closed trades of the
        /// account in use are asked for.
        /// </summary>
        internal void GetAccountAnaltyicsHistory(int lastDays, VertexAnalyticsViewModel vertexAnalyticsViewModel)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetTradesHistoryFirst,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // A zero or negative result code is dropped: the view model is not called and
                    // keeps what it showed.
                    if (s.ResultCode > 0)
                    {
                        VFXToken lastToken = new VFXToken();
                        // Connect stores this token under the username when a login starts, so the
                        // reply can only be read after a login on this session.
                        LocalTokensDictionary.TryGetValue(Username, out lastToken);
                        var decryptedParams = lastToken.DecryptServerParameters(s.ResultParams);
                        // The decrypted text reaches the view model on the main thread, since it
                        // changes what the screen shows.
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

            // SendNext, which ReceiveResponse calls after each reply, also calls SendToServer, so
            // a request queued behind an unanswered one still goes out in turn.
            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// The same request as above; its reply replaces the chart view model's history and is
        /// charted for the filter already chosen.
        /// </summary>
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
                    // Only this exact error text shows a toast, and the view model is called
                    // either way.
                    if(s.ErrorCode== "Error While Retreiving Data.")
                    {
                        App.Toast("Error While Retreiving Data");
                    }
                    // The parameters go on undecrypted and whatever the result code.
                    webchartviewmodel.RecieveChartHistory(s.ResultParams, symbolid, getHalfTick);
                })
            };
            // For symbol 12 and period 60, the string reads "GetChartHistory;12;60;" followed by
            // fromdate, ";" and todate.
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
            // The same command as the chart history, with "1" in place of the from date.
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetChartHistory;" + symbolid.ToString() + ";" + period.ToString() + ";1;" + todate));
            Queue.Enqueue(request);
            SendToServer();
        }
    }
}
