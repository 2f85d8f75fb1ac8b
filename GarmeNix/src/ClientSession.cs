/*
 * Wraps a TCP client that turns each app action into a ClientRequest: a VFXCommand plus
 * VFXParameter slots, pushed through Queue into SendToServer. The sender records the request in
 * the numbered table in ServerMessagesHelper, builds a text frame and waits a short time for the
 * socket send. Incoming bytes go the other way, through OnReceived, GenerateServerMessage and
 * ReceiveFromServer, and end on a new thread that runs the current request's ReceiveResponse.
 * CurrentClientRequest, Queue and the Username-keyed LocalTokensDictionary are the state every
 * path reads. A token must be stored under Username before replies can be decrypted, and the login
 * fields must be set before Connect, in the order ChangeLogin uses.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CSharp.OperationResult;
using MvvmHelpers;
using Plugin.Connectivity;
using GarmeNix.Helpers;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using VFXConnections;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// Client side of the dealing-server connection. Every request goes through Queue and is sent
    /// one at a time: a new request leaves only after the current one is acknowledged, and replies
    /// are matched to requests by the message number written into the frame.
    /// </summary>
    public partial class ClientSession : VFXConnections.TcpClient
    {

        #region Varibles
        /// <summary>
        /// Most of these properties pair a public setter with an internal getter, so code outside
        /// this assembly can assign them but not read them back.
        /// </summary>
        public bool AccountSwitched { internal get; set; }
        public bool isSilentLogin { set; internal get; }
        public bool IsConnectedToServer { set; internal get; }
        public bool IsWaiting { set; internal get; }
        /// <summary>
        /// This default port applies until ChangeLogin replaces it with the parsed ServerPort of
        /// the chosen server.
        /// </summary>
        public int Port { set; internal get; } = 55555;
        /// <summary>
        /// The same value, in milliseconds, limits how long SendToServer waits for a socket send
        /// and sets how long RetrySendIfPending delays before trying the queue again.
        /// </summary>
        public int HandShakeTaskDelay { set; internal get; } = 600; 

        /// <summary>
        /// Unlike its neighbours, this property has a public getter and an internal setter.
        /// </summary>
        public DateTime ServerTime { internal set; get; }
        /// <summary>
        /// ChangeLogin sets this before connecting. After a failed send, App.Ping is called with
        /// the Address of App.TcpClient.
        /// </summary>
        public string Address { set; internal get; }
        /// <summary>
        /// This is also the key used to look up the decryption token in LocalTokensDictionary. If
        /// it changes to a name with no stored token, replies with low numbers are traced and
        /// skipped.
        /// </summary>
        public string Username { set; internal get; }
        public string FCMToken { set; internal get; }
        /// <summary>
        /// SendAuthentication sends this value in the Password slot, encoded with the rest of its
        /// parameters.
        /// </summary>
        public string Password { set; internal get; }
        /// <summary>
        /// ChangeLogin sets this to true just before Connect. Nothing in this class sets it back.
        /// </summary>
        public bool IsLogining { internal set; get; }
        /// <summary>
        /// ChangeLogin derives this from the user type: it is true only when UserType is exactly
        /// "Hidden".
        /// </summary>
        public bool IsHiddenLogin { set; internal get; }
        public string UserType { set; internal get; }
        public string WLID { set; internal get; }
        /// <summary>
        /// Pending requests wait here in order. SendToServer also locks on this same instance, so
        /// every sender must enqueue here and then call SendToServer.
        /// </summary>
        public ConcurrentQueue<ClientRequest> Queue { set; internal get; }
        /// <summary>
        /// Tokens are keyed by username. GenerateServerMessage uses TryGetValue, while several
        /// callbacks use the indexer, which throws when the key is missing.
        /// </summary>
        public ConcurrentDictionary<string, VFXToken> LocalTokensDictionary { set; internal get; }
        /// <summary>
        /// This is the request in flight. Only SendToServer(ClientRequest) assigns it, and
        /// SendToServer() checks its Acknowledged flag before sending anything else.
        /// </summary>
        public ClientRequest CurrentClientRequest { get; private set; }
        /// <summary>
        /// Login callbacks forward replies to this view model only when it is not null. ChangeLogin
        /// sets it to null.
        /// </summary>
        public LoginViewModel LoginViewModel { get; private set; }

        #endregion

        /// <summary>
        /// The socket error is traced with this client's Id.
        /// </summary>
        protected override void OnError(SocketError Err)
        {
            Trace.WriteLine($"[VFX-Client{Id}] Error code: {@Err}");
        }

        /// <summary>
        /// The debug line is written at once. The log write runs on a thread-pool task, so the
        /// socket callback does not wait for it.
        /// </summary>
        protected override void OnConnected()
        {
            Debug.WriteLine("[VFX-Client1] Connected");
            Task.Run(() =>
            {
                Logger.WriteToLog("[VFX-Client1] Connected");
            });
        }

        /// <summary>
        /// The log write runs the same way as in OnConnected: a debug line at once, then the log
        /// entry on a background task.
        /// </summary>
        protected override void OnDisconnected()
        {
            Debug.WriteLine("[VFX-Client1] Disconnected");
            Task.Run(() =>
            {
                Logger.WriteToLog("[VFX-Client1] Disconnected");
            });
        }


        #region AccountEnv

        /// <summary>
        /// Only the slice from offset to offset+size is decoded. Both values are cast to int before
        /// decoding.
        /// </summary>
        protected override void OnReceived(byte[] buffer, long offset, long size)
        {
            // The socket client hands on whole frames only, so no character is split.
            GenerateServerMessage(Encoding.UTF8.GetString(buffer, (int)offset, (int)size));
        }

        /// <summary>
        /// No callback is attached. The account id goes in the AccountID slot as a long.
        /// </summary>
        internal void SelectAccount(long accountId)
        {
            // Every request method in this class builds a fresh ClientRequest like this one.
            // Requests are never reused.
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.SelectAccount
            };


            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, accountId));

            // Enqueue comes before SendToServer, which sends only the head of the queue. If
            // another request is pending, this one waits there.
            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #region Price
        /// <summary>
        /// Asks for symbol prices by sending GetSymbolPrice with Symbol "-1", the same value
        /// GetSymbols passes.
        /// </summary>
        internal void StartSendPrices()
        {
            // The loop runs exactly once. "-1" is passed as the Symbol value.
            for (int i = 0; i < 1; i++)
            {
                // The try covers only building, enqueuing and sending. A failure is written to the
                // debug output and is not rethrown.
                try
                {
                    var request = new ClientRequest
                    {
                        VFXCommand = VFXCommand.GetSymbolPrice
                    };

                    request.Parameters.Add(new VFXParameter(VFXParameters.Symbol, "-1"));

                    this.Queue.Enqueue(request);

                    this.SendToServer();
                }
                catch (Exception ex)
                {

                    Debug.WriteLine("Client Session error :" + ex.Message);
                }
            }
        }

        #endregion

        #region SymbolsUnits

        /// <summary>
        /// Many methods here share the DownloadSymbolsParameters command and differ only in the
        /// text placed in DownloadAddictionalParameters, which selects the operation, here
        /// "GetSymbolsUnits".
        /// </summary>
        internal void GetSymbolsUnits()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            // The text in this slot names the operation for the server and is sent exactly as
            // written.
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetSymbolsUnits"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        #region Globals

        /// <summary>
        /// The caller's string goes unchanged into the Globals slot. The command is SetGloabls.
        /// </summary>
        internal void SetGlobals(string v)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.SetGloabls
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.Globals, v));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        #region Complement

        /// <summary>
        /// Sends the account id together with the "GetComplement" operation text. No callback is
        /// attached.
        /// </summary>
        internal void GetComplementData(long AccountID)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, AccountID));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetComplement"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        #region Privs

        /// <summary>
        /// Uses the DownloadSymbolsParameters command with the "GetPrivs" operation text and no
        /// other parameters.
        /// </summary>
        internal void GetPrivs()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetPrivs"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        #region Positions
        /// <summary>
        /// No parameters are added. The reply goes to ReceiveOpenPositions through the request's
        /// callback.
        /// </summary>
        internal void GetOpenPositions()
        {
                var request = new ClientRequest
                {
                    VFXCommand = VFXCommand.GetOpenPositions,
                    CallbackAction = ReceiveOpenPositions
                };

                this.Queue.Enqueue(request);
                this.SendToServer();
           
        }

        #endregion


        #region GetOrders

        /// <summary>
        /// Reconnect is sent as false. The reply goes to ReceiveOrders.
        /// </summary>
        internal void GetOrders()
        {
                var request = new ClientRequest
                {
                    VFXCommand = VFXCommand.GetActiveOrders,
                    CallbackAction = ReceiveOrders
                };
                request.Parameters.Add(new VFXParameter(VFXParameters.Reconnect, false));
                this.Queue.Enqueue(request);
                this.SendToServer();
        }

        /// <summary>
        /// This uses the same GetActiveOrders command as GetOrders but sets FixedOrders to true and
        /// uses its own inline callback instead of ReceiveOrders.
        /// </summary>
        internal void GetFixedOrders()
        {
 
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetActiveOrders
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.FixedOrders, true));
            request.CallbackAction = new Action<ServerResponse>((s) =>
            {
                // A ResultCode above 0 decrypts ResultParams. Exactly -1 goes to the error branch.
                // Zero and any other negative code do nothing.
                if (s.ResultCode > 0)
                {
                    // The indexer throws KeyNotFoundException when no token exists for Username,
                    // unlike the TryGetValue used elsewhere.
                    VFXToken lastToken = LocalTokensDictionary[Username];
                    // Decryption uses the token stored for the current Username, fetched with the
                    // indexer.
                    var decryptedParams = lastToken.DecryptServerParameters(s.ResultParams);
                }
                else if(s.ResultCode == -1)
                {
                    // Same indexer lookup as above, so a missing token for Username throws inside
                    // the callback.
                    var vfxToken = LocalTokensDictionary[Username];
                    var dss = vfxToken.DecryptServerParameters(s.ErrorCode);
                    // The toast shows the translated message C_MSG_562, not the decrypted error
                    // text.
                    ZenvoVanTranslator.getInstance().translate(c =>
                    {
                        App.Toast(c.C_MSG_562);
                    });
                }
             
            });
            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        #endregion

        #region Providers

        /// <summary>
        /// Sends only the "GetALLProvider" operation text. No callback is attached.
        /// </summary>
        internal void GetALLProvider()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetALLProvider"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        #region Get News and Mails 

        /// <summary>
        /// The callback is optional. When it is null, the request carries no handler for the reply.
        /// </summary>
        internal void GetMails(Action<ServerResponse> callback = null)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = callback
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetMails"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// This overload sends only the "GetNews" operation. The overload below adds an id.
        /// </summary>
        internal void GetNews(Action<ServerResponse> callback = null)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = callback
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetNews"));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// The ID string goes in the AccountID slot, the same slot GetMailBody and DeleteMail use
        /// for their ids.
        /// </summary>
        internal void GetNews(string ID, Action<ServerResponse> callback = null)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = callback
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, ID));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetNews"));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        #endregion

        #region Account Managemnt

        /// <summary>
        /// Runs on a new thread. The login fields are set before Connect so the handshake after
        /// connecting uses the new user and server. int.Parse throws if ServerPort is not numeric.
        /// </summary>
        internal void ChangeLogin(UserInfo newUser, Server server)
        {
            new Thread(() =>
            {
                // The loading dialog opened here is closed by the login callbacks on failure, for
                // example in SubmitOTP or when SendAuthentication's callback catches an exception.
                UserDialogs.Instance.ShowLoading();
                WLID = server.WLID;
                UserType = newUser.UserType;
                Username = newUser.Username;
                Password = newUser.Password;
                // The comparison is exact and case-sensitive: "hidden" would give false.
                IsHiddenLogin = newUser.UserType == "Hidden";
                Address = server.ServerAddress;
                Port = int.Parse(server.ServerPort);
                IsLogining = true;
                // Connect runs only after every login field above is assigned, so the connection
                // starts with the new user, server and port.
                Connect();
                // This flag is set on App.TcpClient, not on this instance.
                App.TcpClient.isSilentLogin = true;
                // IsWaiting is reset after Connect returns.
                IsWaiting = false;
                // The account list and LoginViewModel from the previous login are cleared, so
                // login callbacks return early until a new view model is set.
                AccountSelectionUC.localUserAccountsDictionary.Clear();
                LoginViewModel = null;
            }).Start();
        }

        #endregion

        #region MailSupp
        /// <summary>
        /// The mail id travels in the AccountID slot, next to the "GetMailBody" operation text.
        /// </summary>
        internal void GetMailBody(string MailID, Action<ServerResponse> callback = null)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = callback
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, MailID));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetMailBody"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }
        #endregion

        #region Delivery
        /// <summary>
        /// This sends the same "GetAllCashDeliveryItems" operation text as GetALLDeliveryItems.
        /// </summary>
        internal void GetAllSymbolsDelivryItems()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetAllCashDeliveryItems"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }
        /// <summary>
        /// The operation text here is "GetAllSymbolsDelivryItems2", spelled exactly as written.
        /// </summary>
        internal void GetAllSymbolsDelivryItems2()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetAllSymbolsDelivryItems2"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }


        #endregion

        /// <summary>
        /// Unlike most mail operations, this uses its own DeleteMail command, with the mail id in
        /// the AccountID slot.
        /// </summary>
        internal void DeleteMail(string MailID)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DeleteMail
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, MailID));
            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Fields are carried in borrowed slots: the recipient in AccountID, the subject in Price
        /// and the message body in Comment.
        /// </summary>
        internal void SendMailToDept(string TO, string subject, string message)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, TO));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, subject));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, message));
            // The ask and bid volumes in GlobalSpace travel in the SymbolId and TransactionTag
            // slots. The same slot use appears in SendMailToUN.
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, GlobalSpace.CurAskVolume));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, GlobalSpace.CurBidVolume));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "SendMailToDept"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// Uses the same slot layout as SendMailToDept. Only the recipient wrapping and the
        /// operation text differ.
        /// </summary>
        internal void SendMailToUN(string TO, string subject, string message)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };
            // The recipient is wrapped as "UN" + TO + "~". For example, TO "abc" is sent as
            // "UNabc~".
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, "UN" + TO + "~"));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, subject));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, message));
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, GlobalSpace.CurAskVolume));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, GlobalSpace.CurBidVolume));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "SendMailToUN"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #region Trading
        /// <summary>
        /// v1 goes in AccountID, v2 in TransactionTag, and lastDays in DownloadAdditionalCount as
        /// an int. The reply goes to ReceiveAccountHistory.
        /// </summary>
        internal void GetAccountHistory(string v1, string v2, int lastDays)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetTradesHistoryFirst,
                CallbackAction = ReceiveAccountHistory
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, v1));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, v2));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAdditionalCount, lastDays));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        internal void getAccounts()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // ResultParams is trimmed and read as plain JSON. There is no token decryption
                    // as in getClients, and ResultCode is not checked.
                    var accounts = JsonHelpers.DeserializeList<ManagerAccount>(s.ResultParams.Trim());



                })
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetAccounts"));
            Queue.Enqueue(request);
            SendToServer();

        }

        /// <summary>
        /// Sends the "getDepartments" operation text with a callback that has an empty body.
        /// </summary>
        internal void getDepartments()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = new Action<ServerResponse>((s) =>
                {

                })
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "getDepartments"));
            Queue.Enqueue(request);
            SendToServer();

        }
        #endregion

        /// <summary>
        /// The OTP string is sent as given in the OTP slot.
        /// </summary>
        internal void SubmitOTP(string OTP)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.SubmitOTP,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // Only ResultCode 1 counts as success. Every other code, including other
                    // positive values, hides the loading dialog and shows ErrorCode as it arrived.
                    if (s.ResultCode == 1)
                    {
                        if (LoginViewModel != null)
                            LoginViewModel.ReceiveLogin(s);
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        App.Toast(s.ErrorCode);
                    }

                })
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.OTP, OTP));
            Queue.Enqueue(request);
            SendToServer();

        }

        /// <summary>
        /// This sends SendOTP with no parameters. Its reply handling matches SubmitOTP, so a
        /// ResultCode of 1 is passed on as a login reply.
        /// </summary>
        internal void ResendOTP()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.SendOTP,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    if (s.ResultCode == 1)
                    {
                        if (LoginViewModel != null)
                            LoginViewModel.ReceiveLogin(s);
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        App.Toast(s.ErrorCode);
                    }

                })
            };
            Queue.Enqueue(request);
            SendToServer();
        }


        /// <summary>
        /// Downloads the client list, stores it locally and then notifies listeners.
        /// </summary>
        internal void getClients()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // Replies with ResultCode 0 or below are dropped with no message.
                    if (s.ResultCode > 0)
                    {
                        VFXToken lastToken = LocalTokensDictionary[Username];
                        var decryptedParams = lastToken.DecryptServerParameters(s.ResultParams);
                        // The decrypted text is read as a JSON list of ManagerClient records.
                        var Clients = JsonHelpers.DeserializeList<Models.ServerResponses.ManagerClient>(decryptedParams);
                        // Saving and notifying run on the main thread, in that order, so
                        // "getClients" subscribers read data that is already saved.
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            new Databases.ClientDatabase().SaveAll(Clients);
                            MessagingCenter.Send(this, "getClients");
                        });
                    }
                })
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetClients"));
            Queue.Enqueue(request);
            SendToServer();

        }

        /// <summary>
        /// All values arrive as strings and are sent unchanged: key in AccountID, lots in
        /// OriginalLots, TP in MLimitPrice and SL in StopLoss.
        /// </summary>
        internal void NewManageSLTP(string key, string symID, string lots, string TP, string SL, string LastQuoteTime)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.NewManageOrder
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, key));
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, symID));
            request.Parameters.Add(new VFXParameter(VFXParameters.OriginalLots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.MLimitPrice, TP));
            request.Parameters.Add(new VFXParameter(VFXParameters.StopLoss, SL));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastQuoteTime));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Same slot layout as NewManageSLTP. Only the command differs: UpdateManageOrder.
        /// </summary>
        internal void UpdateManageSLTP(string key, string symID, string lots, string TP, string SL, string LastQuoteTime)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.UpdateManageOrder
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, key));
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, symID));
            request.Parameters.Add(new VFXParameter(VFXParameters.OriginalLots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.MLimitPrice, TP));
            request.Parameters.Add(new VFXParameter(VFXParameters.StopLoss, SL));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastQuoteTime));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// The account id and order key are longs, while the amount is sent as the caller's string
        /// in OriginalLots.
        /// </summary>
        internal void CloseOrder(long selectedAccount, string amount, long key, string TransTag = "")
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.CloseOrder
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, selectedAccount));
            request.Parameters.Add(new VFXParameter(VFXParameters.OriginalLots, amount));
            request.Parameters.Add(new VFXParameter(VFXParameters.OrderID, key));
            // TransactionTag is sent only when a tag is given. The default empty string leaves it
            // out.
            if (TransTag != "")
                request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, TransTag));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Each argument is one string that may hold several values, for example several ticket
        /// ids. The caller's format is passed through unchanged.
        /// </summary>
        internal void CloseSelectedOrders(string TicketIds, string SymbIds, string prices, string RefAskPrcies, string Lots, string lastQuoteTime, string transTag, string RefBidPrcies)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.CloseSelectedOrders
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, TicketIds));
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymbIds));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, prices));
            request.Parameters.Add(new VFXParameter(VFXParameters.RefAskPrice, RefAskPrcies));
            request.Parameters.Add(new VFXParameter(VFXParameters.OriginalLots, Lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, lastQuoteTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, transTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.RefBidPrice, RefBidPrcies));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Ticket ids go in the AccountID slot, as they do in CancelSelectedManages.
        /// </summary>
        internal void CancelSelectedLimits(string TicketIds)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.CancelSelectedLimits
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, TicketIds));
            // The quote time comes from CurrentAccountRestrictions.ServerTime rather than the
            // device clock.
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, CurrentAccountRestrictions.ServerTime()));
            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Unlike CancelSelectedLimits, which takes its quote time from
        /// CurrentAccountRestrictions.ServerTime, this method stamps the device's local clock.
        /// </summary>
        internal void CancelSelectedManages(string TicketIds)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.CancelSelectedManages
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, TicketIds));
            // "HH" is the 24-hour clock, so 14:05 and 02:05 stay apart.
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Requests the server's symbol list with Symbol "-1", the same value StartSendPrices uses
        /// for prices.
        /// </summary>
        internal void GetSymbols()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetServerSymbols
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.Symbol, "-1"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }


        /// <summary>
        /// The client id goes in its own ClientID slot after the "RefreshIsUsed" operation text.
        /// </summary>
        internal void RefreshIsUsed(string ClientID)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "RefreshIsUsed"));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientID, ClientID));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// Builds the same fourteen parameters as NewBuyOrder. BuySell is sent in the Action slot
        /// whatever the command, and ticket goes in the ID slot.
        /// </summary>
        internal void newSellOrder(long SymID, int BuySell, decimal lots, decimal Price, decimal EffMargin, string LastTickTime, string ClientLastQuoteTime, string TransTag, string Comment, string delveryItem, long ticket, long DealerDeptID, string ClientFullName, string ParentName, Action<ServerResponse> callback = null)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.NewSellOrder
            };
            request.CallbackAction = callback;
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymID));
            request.Parameters.Add(new VFXParameter(VFXParameters.Action, BuySell));
            request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.EffectiveMargin, EffMargin));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastTickTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientLastQuoteTime, ClientLastQuoteTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, TransTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, Comment));
            request.Parameters.Add(new VFXParameter(VFXParameters.DeliveryItem, delveryItem));
            request.Parameters.Add(new VFXParameter(VFXParameters.ID, ticket));
            request.Parameters.Add(new VFXParameter(VFXParameters.DealerDeptID, DealerDeptID));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientFullName, ClientFullName));
            request.Parameters.Add(new VFXParameter(VFXParameters.ParentName, ParentName));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// The parameter layout is identical to newSellOrder. Only the command differs, and the
        /// optional callback is attached in the same way.
        /// </summary>
        internal void NewBuyOrder(long SymID, int BuySell, decimal lots, decimal Price, decimal EffMargin, string LastTickTime, string ClientLastQuoteTime, string TransTag, string Comment, string delveryItem, long ticket, long DealerDeptID, string ClientFullName, string ParentName, Action<ServerResponse> callback = null)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.NewBuyOrder
            };
            request.CallbackAction = callback;
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymID));
            request.Parameters.Add(new VFXParameter(VFXParameters.Action, BuySell));
            request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.EffectiveMargin, EffMargin));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastTickTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientLastQuoteTime, ClientLastQuoteTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, TransTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, Comment));
            request.Parameters.Add(new VFXParameter(VFXParameters.DeliveryItem, delveryItem));
            request.Parameters.Add(new VFXParameter(VFXParameters.ID, ticket));
            request.Parameters.Add(new VFXParameter(VFXParameters.DealerDeptID, DealerDeptID));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientFullName, ClientFullName));
            request.Parameters.Add(new VFXParameter(VFXParameters.ParentName, ParentName));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }


        /// <summary>
        /// Compared with the market orders, this fixed order carries no Action, TransactionTag,
        /// DeliveryItem or ID slot, and no callback.
        /// </summary>
        internal void NewFixedOrder(long SymID, decimal lots, decimal Price, decimal EffMargin, string LastTickTime, string ClientLastQuoteTime, string Comment, long DealerDeptID, string ClientFullName, string ParentName)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.NewFixedOrder
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymID));
            request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.EffectiveMargin, EffMargin));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastTickTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientLastQuoteTime, ClientLastQuoteTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, Comment));
            request.Parameters.Add(new VFXParameter(VFXParameters.DealerDeptID, DealerDeptID));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientFullName, ClientFullName));
            request.Parameters.Add(new VFXParameter(VFXParameters.ParentName, ParentName));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Extends the NewDeliveryOrder layout with IsFixed and MainTicket, and sends the reply to
        /// WebPaymentSMW.Instance.HandShakingCallback.
        /// </summary>
        internal void SendDeliveryOrder(long SymID, int BuySell, decimal lots, decimal Price, decimal EffMargin, string LastTickTime, string ClientLastQuoteTime, string TransTag, string Comment, string delveryItem, long ticket, long DealerDeptID, string ClientFullName, string ParentName, int isFixed, long MainTicket)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.NewDeliveryOrder,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    WebPaymentSMW.Instance.HandShakingCallback(s);
                })
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymID));
            request.Parameters.Add(new VFXParameter(VFXParameters.Action, BuySell));
            request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.EffectiveMargin, EffMargin));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastTickTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientLastQuoteTime, ClientLastQuoteTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, TransTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, Comment));
            request.Parameters.Add(new VFXParameter(VFXParameters.DeliveryItem, delveryItem));
            request.Parameters.Add(new VFXParameter(VFXParameters.ID, ticket));
            request.Parameters.Add(new VFXParameter(VFXParameters.DealerDeptID, DealerDeptID));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientFullName, ClientFullName));
            request.Parameters.Add(new VFXParameter(VFXParameters.ParentName, ParentName));
            request.Parameters.Add(new VFXParameter(VFXParameters.IsFixed, isFixed));
            request.Parameters.Add(new VFXParameter(VFXParameters.MainTicket, MainTicket));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Uses the same command and first fourteen slots as SendDeliveryOrder, but without
        /// IsFixed, MainTicket or a callback.
        /// </summary>
        internal void NewDeliveryOrder(long SymID, int BuySell, decimal lots, decimal Price, decimal EffMargin, string LastTickTime, string ClientLastQuoteTime, string TransTag, string Comment, string delveryItem, long ticket, long DealerDeptID, string ClientFullName, string ParentName)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.NewDeliveryOrder
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymID));
            request.Parameters.Add(new VFXParameter(VFXParameters.Action, BuySell));
            request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.EffectiveMargin, EffMargin));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastTickTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientLastQuoteTime, ClientLastQuoteTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, TransTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, Comment));
            request.Parameters.Add(new VFXParameter(VFXParameters.DeliveryItem, delveryItem));
            request.Parameters.Add(new VFXParameter(VFXParameters.ID, ticket));
            request.Parameters.Add(new VFXParameter(VFXParameters.DealerDeptID, DealerDeptID));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientFullName, ClientFullName));
            request.Parameters.Add(new VFXParameter(VFXParameters.ParentName, ParentName));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Uses its own ClientDeliveryItems command rather than an operation text. The reply goes
        /// to the same WebPaymentSMW handler as SendDeliveryOrder.
        /// </summary>
        internal void GetDeliveryItems(long SymId)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.ClientDeliveryItems,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    WebPaymentSMW.Instance.HandShakingCallback(s);
                })
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymId));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// The symbol id travels in the ID slot, next to the "GetSymbolCashDeliveryItems" operation
        /// text.
        /// </summary>
        internal void GetSymbolDeliveryItems(long SymId)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetSymbolCashDeliveryItems"));
            request.Parameters.Add(new VFXParameter(VFXParameters.ID, SymId));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// The same request as GetAllSymbolsDelivryItems: the same command and the same operation
        /// text.
        /// </summary>
        internal void GetALLDeliveryItems()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetAllCashDeliveryItems"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #region ChangePassword

        /// <summary>
        /// The old and new passwords go in their own OldPassword and NewPassword slots. No callback
        /// is attached.
        /// </summary>
        internal void ChangePassword(string OldPW, string NewPW)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.OldPassword, OldPW));
            request.Parameters.Add(new VFXParameter(VFXParameters.NewPassword, NewPW));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "ChangePassword"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        #region AgreeTerms
        /// <summary>
        /// Sends only the "AcceptTerms" operation text, with no callback.
        /// </summary>
        internal void AcceptTerms()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "AcceptTerms"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        /// <summary>
        /// Unlike the market orders, which take decimals, lots, price, SL and TP arrive here as
        /// strings and are sent unchanged.
        /// </summary>
        internal void newLimitOrder(long SymID, int BuySell, string lots, string Price, string SL, string TP, string LastTickTime, string lastQuoteTime, string TransTag, string Comment, Action<ServerResponse> callback = null)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.NewLimitOrder
            };
            request.CallbackAction = callback;
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymID));
            request.Parameters.Add(new VFXParameter(VFXParameters.Action, BuySell));
            request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.StopLoss, SL));
            request.Parameters.Add(new VFXParameter(VFXParameters.TakeProfit, TP));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastTickTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientLastQuoteTime, lastQuoteTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, TransTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, Comment));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Same layout as newLimitOrder plus OrderID. BuySell is a long here and the method has no
        /// callback parameter.
        /// </summary>
        internal void UpdateLimitOrder(long SymID, long orderID, long BuySell, string lots, string Price, string SL, string TP, string LastTickTime, string lastQuoteTime, string TransTag, string Comment)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.UpdateLimitOrder
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.SymbolId, SymID));
            request.Parameters.Add(new VFXParameter(VFXParameters.OrderID, orderID));
            request.Parameters.Add(new VFXParameter(VFXParameters.Action, BuySell));
            request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            request.Parameters.Add(new VFXParameter(VFXParameters.Price, Price));
            request.Parameters.Add(new VFXParameter(VFXParameters.StopLoss, SL));
            request.Parameters.Add(new VFXParameter(VFXParameters.TakeProfit, TP));
            request.Parameters.Add(new VFXParameter(VFXParameters.LastQuoteTime, LastTickTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.ClientLastQuoteTime, lastQuoteTime));
            request.Parameters.Add(new VFXParameter(VFXParameters.TransactionTag, TransTag));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, Comment));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// The order id goes in the ID slot here, while RejectRequotedOrder puts it in the OrderID
        /// slot.
        /// </summary>
        internal void AcceptRequotedOrder(string OrderID, string oldPrice, string NewPrice)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.SwitchRequotedOrder
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.ID, OrderID));
            request.Parameters.Add(new VFXParameter(VFXParameters.TriggerPrice, NewPrice));
            // The requote bid and ask are sent empty, and only the new price goes in TriggerPrice.
            // oldPrice is not sent.
            request.Parameters.Add(new VFXParameter(VFXParameters.RequoteBidPrice, ""));
            request.Parameters.Add(new VFXParameter(VFXParameters.RequoteAskPrice, ""));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        internal void RejectRequotedOrder(string OrderID)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.RejectRequotedOrder
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.OrderID, OrderID));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Closes two tickets against each other.
        /// </summary>
        internal void CloseByHedge(string Ticket1ID, string Ticket2ID, string lots, decimal RefAskPrice, decimal RefBidPrice)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.CloseByHedge
            };

            // The larger ticket id always goes in OrderID and the smaller in ID. For example,
            // tickets 120 and 95 send OrderID=120 and ID=95. Both ids must parse as Int64.
            if (Convert.ToInt64(Ticket1ID) > Convert.ToInt64(Ticket2ID))
            {
                request.Parameters.Add(new VFXParameter(VFXParameters.OrderID, Ticket1ID));
                request.Parameters.Add(new VFXParameter(VFXParameters.ID, Ticket2ID));
                request.Parameters.Add(new VFXParameter(VFXParameters.RefAskPrice, RefAskPrice));
                request.Parameters.Add(new VFXParameter(VFXParameters.RefBidPrice, RefBidPrice));
                request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            }
            else
            {
                // This branch is also taken when both ids are equal, and then both slots carry the
                // same number. The price and lots slots match the first branch.
                request.Parameters.Add(new VFXParameter(VFXParameters.OrderID, Ticket2ID));
                request.Parameters.Add(new VFXParameter(VFXParameters.ID, Ticket1ID));
                request.Parameters.Add(new VFXParameter(VFXParameters.RefAskPrice, RefAskPrice));
                request.Parameters.Add(new VFXParameter(VFXParameters.RefBidPrice, RefBidPrice));
                request.Parameters.Add(new VFXParameter(VFXParameters.Lots, lots));
            }

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// No parameters are added. The reply goes to ReceiveAccountSummary.
        /// </summary>
        internal void GetAccountSummary()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetAccountSummary,
                CallbackAction = ReceiveAccountSummary
            };

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        #endregion

        /// <summary>
        /// Sends the credentials that ChangeLogin stored, together with the FCM token, default
        /// language and runtime platform.
        /// </summary>
        private void SendAuthentication()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.SendAuth,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // An exception thrown inside ReceiveLogin is caught here: the loading dialog
                    // is hidden and the exception message is shown as a toast.
                    try
                    {
                        // With no LoginViewModel the reply is ignored and the loading dialog stays
                        // open.
                        if (this.LoginViewModel == null)
                        {
                            return;
                        }

                        // Both branches pass the reply to ReceiveLogin, which then handles success
                        // and failure itself.
                        if (s.ResultCode < 0)
                            this.LoginViewModel.ReceiveLogin(s);
                        else
                            this.LoginViewModel.ReceiveLogin(s);
                    }
                    catch (Exception ex)
                    {
                        UserDialogs.Instance.HideLoading();
                        App.Toast(ex.Message);
                    }
                })
            };

            // Parameters are sent in this order: FCMToken, LanguageID, DeviceOS, Password,
            // UserType, Username, IsHiddenLogin, WLID.
            request.Parameters.Add(new VFXParameter(VFXParameters.FCMToken, FCMToken));
            request.Parameters.Add(new VFXParameter(VFXParameters.LanguageID, GlobalSpace.DefLanguageID));
            request.Parameters.Add(new VFXParameter(VFXParameters.DeviceOS, Device.RuntimePlatform));
            request.Parameters.Add(new VFXParameter(VFXParameters.Password, this.Password));
            request.Parameters.Add(new VFXParameter(VFXParameters.UserType, this.UserType));
            request.Parameters.Add(new VFXParameter(VFXParameters.Username, this.Username));
            request.Parameters.Add(new VFXParameter(VFXParameters.IsHiddenLogin, this.IsHiddenLogin));
            request.Parameters.Add(new VFXParameter(VFXParameters.WLID, this.WLID));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// Logout is queued and sent before Disconnect. It leaves at once only if no earlier
        /// request is still pending.
        /// </summary>
        public void Logout()
        {
            // Logout carries no parameters. Even if some were added, SendToServer(ClientRequest)
            // would leave them out of the frame.
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.Logout
            };

            this.Queue.Enqueue(request);
            this.SendToServer();
            // If the Logout frame was sent, SendToServer has already waited up to
            // HandShakeTaskDelay for it before this disconnect runs.
            this.Disconnect();
        }

        /// <summary>
        /// Sends only when no request is pending. If CurrentClientRequest exists and is not yet
        /// acknowledged, the new request stays queued and RetrySendIfPending sends it later. An
        /// empty queue sends nothing.
        /// </summary>
        private void SendToServer()
        {
            // Replies call this from the receive thread while pages call it from the UI thread:
            // one at a time, so a request is taken from the queue once.
            lock (this.Queue)
            {
            // A null current request means nothing has been sent yet, so the head of the queue can
            // go at once.
            if (this.CurrentClientRequest != null)
            {
                if (!this.CurrentClientRequest.Acknowledged)
                {
                    return;
                }
            }

            // With an empty queue there is nothing to send, and CurrentClientRequest stays as it
            // was.
            if (!this.Queue.TryDequeue(out var next))
                return;

            // The send happens inside the lock, so its wait of up to HandShakeTaskDelay also holds
            // the lock, and other callers block until it ends.
            this.SendToServer(next);
            }
        }


        /// <summary>
        /// This public overload skips the queue and the pending check, and replaces
        /// CurrentClientRequest even if that request is still unacknowledged.
        /// </summary>
        public void SendToServer(ClientRequest ClientRequest)
        {

            // CurrentClientRequest is set before sending, because ReceiveFromServer hands the
            // reply to whatever request is current when it arrives.
            this.CurrentClientRequest = ClientRequest;
            // The request keeps its session, through which ServerMessagesHelper hands on the reply.
            ClientRequest.ServerAppClient = this;
            // The message number is taken from the shared table in ServerMessagesHelper.
            // GenerateServerMessage only handles replies numbered 9 or lower, so this number has
            // to stay in that range to be answered.
            CurrentClientRequest.Number = ServerMessagesHelper.FindAvaliableServerMessageIndex();
            // The table slot for this number now points at the new request, so a reply carrying
            // the number finds it in GenerateServerMessage.
            ServerMessagesHelper.ServerMessagesCollection[CurrentClientRequest.Number] = CurrentClientRequest;
            // The command's enum name starts the frame, followed by '|'.
            var eName = CurrentClientRequest.VFXCommand.ToString() + '|';
            // Parameters are encoded with the request's own CommandToken. A request without
            // parameters contributes an empty string.
            var parametersPart = this.CurrentClientRequest.HasParameters ? this.CurrentClientRequest.Parameters.ToArray().GetFullStringWithEncoding(this.CurrentClientRequest.CommandToken) : "";
            // Wire frame: command name, '|', number, '!', encoded parameters, then '@' to end the
            // frame. For example, Logout numbered 3 is sent as "Logout|3!@". Logout never carries
            // parameters even when some were added.
            var data = eName + this.CurrentClientRequest.Number.ToString() + '!' + (this.CurrentClientRequest.VFXCommand == VFXCommand.Logout ? "" : parametersPart) + '@';


            // Waits at most HandShakeTaskDelay milliseconds (600 by default) for the send task. On
            // timeout the request stays current and unacknowledged, and is only traced.
            var state = SendRequestAsync(VFXToken.GenerateBytes(data));
            if (state.Wait(TimeSpan.FromMilliseconds(HandShakeTaskDelay)))
            {
                // Result is read only after Wait returned true, so it does not block here.
                var r = state.Result;
                // A true result is handled as a failed send here: it is traced and, if the socket
                // is still connected, the client disconnects and pings the server address.
                if (r)
                {
                    // err is built but is only traced in the branch that has a current request.
                    var err = "";
                    if (this.CurrentClientRequest != null)
                    {
                        err = "Message num:" + this.CurrentClientRequest.Number + "- Cmd= " + this.CurrentClientRequest.VFXCommand + " Cant Send";
                        Trace.WriteLine(err);
                    }
                    else
                        err = "CurrentClientRequest=null";
                    // The disconnect and ping happen only while the socket still reports
                    // connected, so a send failure after a drop does nothing more than trace.
                    if (this.IsConnected)
                    {
                        Disconnect();
                        App.Ping(App.TcpClient.Address);
                    }
                }
                else
                    Trace.WriteLine("SendRequestAsync() - No Error");
            }
            else
            {
                // After a timeout the send task is left running and no result is read.
                Trace.WriteLine("SendRequestAsync() - TIMEOUT!!!!!");
                if (this.CurrentClientRequest != null)
                    Trace.WriteLine("Message num:" + this.CurrentClientRequest.Number + " - cmd= " + this.CurrentClientRequest.VFXCommand);
            }

        }

        /// <summary>
        /// One receive can hold several frames, each ending in '@'. Text with no '@' at all is
        /// dropped; the socket client hands on a frame only once it has all of it.
        /// </summary>
        public void GenerateServerMessage(string CommandString)
        {
            // A null string is ignored with no retry check.
            if (CommandString == null)
            {
                return;
            }

            string[] ServerMessages;

            // Splitting keeps the empty piece after the final '@'. For example, "3!1;;ok@" gives
            // ["3!1;;ok", ""].
            if (CommandString.Contains('@'))
                ServerMessages = CommandString.Split('@');
            else
                return;
            // Each piece is handled in order, and RetrySendIfPending runs once per piece,
            // including the empty trailing one.
            for (int i = 0; i < ServerMessages.Length; i++)
            {

                if (!String.IsNullOrEmpty(ServerMessages[i]))
                {
                    string ParametersString;

                    // NUL characters are stripped before parsing so padding left in the buffer
                    // does not break the number conversion.
                    ServerMessages[i] = ServerMessages[i].Replace("\0", "");

                    // A payload that contains '!' splits into more than two parts, and then
                    // ParametersString is set to empty. For example, "4!a!b" gives three parts.
                    string[] ServerMessageParts = ServerMessages[i].Split('!');


                    // The part before '!' must be an integer. Any other text makes Convert.ToInt32
                    // throw, which ends the whole loop for this buffer.
                    int ResponseNumber = Convert.ToInt32(ServerMessageParts[0]);


                    // Exactly two parts means a number followed by a payload. One part, a number
                    // with no '!', gives an empty payload.
                    if (ServerMessageParts.Length == 2)
                    {
                        ParametersString = ServerMessageParts[1];
                    }
                    else
                    {
                        ParametersString = "";
                    }

                    // Only response numbers 9 or lower are matched against the request table.
                    // Higher numbers are the server's own messages, numbered by their token, which
                    // go to their handlers; either way a retry check follows.
                    if (ResponseNumber <= 9)
                    {

                        // The number indexes the shared table directly. The entry is the request
                        // that SendToServer stored under that number.
                        var ClientRequest = ServerMessagesHelper.ServerMessagesCollection[ResponseNumber];

                        VFXToken token1;
                        // Replies can only be decrypted with the token stored for the current
                        // Username. If no token exists, the frame is traced and skipped, so its
                        // request stays unacknowledged.
                        if (!LocalTokensDictionary.TryGetValue(Username,out token1))
                        {
                            Trace.WriteLine("ClientRequest.CommandToken == null");
                            Trace.WriteLine(CommandString + "");
                            Trace.WriteLine("ClientRequest.CommandToken=null" + "");
                            Trace.WriteLine("ClientRequest:" + ClientRequest.VFXCommand + "" + "|" + "Parameters Count" + "=" + ClientRequest.Parameters.ToArray().Length + "");
                            continue;
                        }

                        // Both branches pass the same text, because ParametersString is already ""
                        // whenever the else branch runs.
                        if (ParametersString != "")
                            ServerMessagesHelper.ReceiveServerResponse(ClientRequest, ParametersString, @token1);
                        else
                            ServerMessagesHelper.ReceiveServerResponse(ClientRequest, "", @token1);
                        // Acknowledged entries are cleared on a separate thread so the receive
                        // path is not blocked.
                        var thread = new Thread(() => ServerMessagesHelper.ClearAcknowledgedMessages());
                        // A new named thread is started for every reply with a low number.
                        thread.Name = "ClearAcknowledgedMessages";
                        thread.Start();
                    }
                    else if (LocalTokensDictionary.TryGetValue(Username, out VFXToken token2))
                        ServerMessagesHelper.ReceiveServerMessage(ResponseNumber, ParametersString, token2);
                }
                // Runs for every frame, including empty ones, so queued requests move on once the
                // current one is acknowledged.
                RetrySendIfPending();
            }
        }

        /// <summary>
        /// Payload layout is "ResultCode;ErrorCode;ResultParams". Missing fields become empty
        /// strings, and extra fields beyond the third are ignored. For example, "1;;abc" gives code
        /// 1, an empty error and params "abc".
        /// </summary>
        public void ReceiveFromServer(VFXToken VFXToken, string ParametersString)
        {
            #region SplitParameters

            // The payload is split on ';' with no escaping, so a ';' inside ResultParams moves the
            // rest of the text into ignored fields.
            var ParametrsStrings = ParametersString.Split(';');

            // The first field must parse as an integer, otherwise Convert.ToInt32 throws.
            var ResultCode = Convert.ToInt32(ParametrsStrings[0]);

            // ErrorCode and ResultParams fall back to "" when the split gave too few fields.
            string ErrorCode;

            try
            {
                // With a single field, index 1 is out of range and the catch sets an empty error.
                ErrorCode = ParametrsStrings[1];
            }
            catch (IndexOutOfRangeException)
            {
                // An empty error here means the server sent no second field.
                ErrorCode = "";
            }

            string ResultParams;

            try
            {
                // Only the third field is kept. For example, "1;;a;b" gives ResultParams "a".
                ResultParams = ParametrsStrings[2];
            }
            catch (IndexOutOfRangeException)
            {
                // An empty ResultParams comes from a payload with fewer than three fields.
                ResultParams = "";
            }

            // A reply with neither an error nor any result data is dropped without acknowledging
            // the request.
            if (ResultParams.Length == 0 && ErrorCode.Length == 0)
            {
                // ResultCode was already parsed, so a non-numeric first field throws before this
                // check is reached.
                return;
            }

            #endregion

            // With no current request the reply is dropped, since there is nothing to hand it to.
            if (this.CurrentClientRequest != null)
            {
                // The response carries the three parsed fields and nothing from the frame header.
                var response = new ServerResponse
                {
                    ResultCode = ResultCode,
                    ErrorCode = ErrorCode,
                    ResultParams = ResultParams
                };

                // The callback runs on a new thread, so handlers that touch the UI must marshal to
                // the main thread themselves.
                if (!CurrentClientRequest.Acknowledged)
                {
                    // An already acknowledged request gets no second callback. The ServerResponse
                    // is passed as the thread's start argument.
                    var thread = new Thread(this.CurrentClientRequest.ReceiveResponse);
                    thread.Name = "ReceiveResponse2 :: " + this.CurrentClientRequest.VFXCommand;
                    thread.Start(response);
                }

                // The early return ends the method whether or not a callback thread was started.
                return;
            }
        }

        /// <summary>
        /// No parameters are added. The callback alone handles the reply.
        /// </summary>
        public void GetAlerts()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetAlerts,
                CallbackAction = new Action<ServerResponse>((s) =>
                {
                    // The account's alerts (a list) become the kept alerts, on the UI thread.
                    if (s == null || s.ResultCode <= 0)
                        return;
                    // Replies with a null response or a ResultCode of 0 or below are ignored
                    // before any parsing.
                    var alerts = JsonHelpers.DeserializeList<Alert>(ReadReply(s));
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        // The same list instance is cleared and refilled rather than replaced, so
                        // anything holding a reference to it sees the new alerts.
                        var kept = Client.getInstance().cliFile.AlertsFile.Alerts;
                        kept.Clear();
                        alerts.ForEach(kept.Add);
                    });
                })
            };

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// The client id goes in ClientID as a long, the account in Accounting, and the dates are
        /// passed through as the caller's strings. The reply goes to ReceiveStatement.
        /// </summary>
        internal void GetStatementReport(long ClientId, string SelectedAccount, string From, string TO)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = ReceiveStatement
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.ClientID, ClientId));
            request.Parameters.Add(new VFXParameter(VFXParameters.Accounting, SelectedAccount));
            request.Parameters.Add(new VFXParameter(VFXParameters.FromDate, From));
            request.Parameters.Add(new VFXParameter(VFXParameters.ToDate, TO));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "STATEMENT"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// Same slots as GetStatementReport with the "TransactionStatement" operation text and no
        /// callback.
        /// </summary>
        internal void GetTransStatementReport(long ClientId, string SelectedAccount, string From, string TO)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.ClientID, ClientId));
            request.Parameters.Add(new VFXParameter(VFXParameters.Accounting, SelectedAccount));
            request.Parameters.Add(new VFXParameter(VFXParameters.FromDate, From));
            request.Parameters.Add(new VFXParameter(VFXParameters.ToDate, TO));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "TransactionStatement"));

            this.Queue.Enqueue(request);

            this.SendToServer();
        }

        /// <summary>
        /// Same slots again, with the "PositionStatement" operation text and no callback.
        /// </summary>
        internal void GetPosStatementReport(long ClinetId, string SelectedAccount, string From, string TO)
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters
            };

            request.Parameters.Add(new VFXParameter(VFXParameters.ClientID, ClinetId));
            request.Parameters.Add(new VFXParameter(VFXParameters.Accounting, SelectedAccount));
            request.Parameters.Add(new VFXParameter(VFXParameters.FromDate, From));
            request.Parameters.Add(new VFXParameter(VFXParameters.ToDate, TO));
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "PositionStatement"));

            this.Queue.Enqueue(request);
            this.SendToServer();
        }

        /// <summary>
        /// While a request is pending, SendToServer is tried again after HandShakeTaskDelay
        /// milliseconds. That call returns early if the request is still unacknowledged.
        /// </summary>
        private void RetrySendIfPending()
        {
            // This runs right after a frame is handled, when the acknowledgement may not be
            // recorded yet. The delayed SendToServer sees the later state. If the current request
            // is already acknowledged, nothing is scheduled and the queue waits for the next
            // SendToServer call. Each frame schedules its own delayed call, and the lock makes
            // those calls take turns.
            if (CurrentClientRequest == null || !CurrentClientRequest.Acknowledged)
                Task.Delay(HandShakeTaskDelay).ContinueWith(x => SendToServer());
        }
    }
}
