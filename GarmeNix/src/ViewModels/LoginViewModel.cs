/*
 * Runs the login screen. The login command validates server, username and password, checks
 * connectivity and probes the server's web API with a throwaway client before logging in through a
 * command client keyed by device ID and server IP, then stores the credentials and user ID and
 * moves to the home page. A fingerprint prompt can trigger DirectLogin, which replays the most
 * recent stored user through the same login path. Saved users can be soft-deleted, and the
 * demo-account button hands this view model to a CreateDemoViewModel so that form can call back
 * here. LoginClicked, Loading and IsBusy mark a login in progress.
 */
using Acr.UserDialogs;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelectServer = GarmeNix.Views.SelectServerPage;
using HomePage = GarmeNix.Views.Pages.Fragment_Pages.Home_Pages.Fragment_HomePage;

namespace GarmeNix.ViewModels
{
    public partial class LoginViewModel : BaseViewModel
    {
        public ICommand LoginButtonCommand { get; }
        public ICommand DemoButtonCommand  { get; }
        public ICommand RealAccountButtonCommand { get; }
        public ICommand SelectServerCommand { get; }
        public ICommand FavoriteCommand { get;  }
        public ICommand DeleteButtonCommand { get; }
        /// <summary>
        /// Backing field for UserInfo, whose Email, Phone, Country, DepositAmount and Address
        /// prefill the demo form.
        /// </summary>
        UserInfo test;

        #region Local Variables

        public List<UserInfo> AllUsersInfoList;

        ObservableCollection<UserInfo> serverusersinfolist;

        bool isSolleFenServerSelected;
        
        string usernamestring;

        string passwordstring;

        string loadingmsg;

        bool loading;

        bool autologin;

        bool _isServerSelected;

        Server selectederver;

        bool isunempty;

        double livewidthrequest;

        double demowidthrequest;

        bool isserverempty;

        bool ispwempty;

        bool loginclicked;

        #endregion

        #region Constructor
        public LoginViewModel() : base()
        {
            LoginButtonCommand = new Command(LoginButtonClicked);
            DemoButtonCommand = new Command(CreateDemoClicked);
            RealAccountButtonCommand = new Command(RealAccountClicked);
            SelectServerCommand = new Command(SelectServerClicked);
            // The favorite and delete commands receive the tapped item as their parameter;
            // anything that is not a UserInfo arrives as null.
            FavoriteCommand = new Command((value) => FavoriteClicked(value as UserInfo));
            DeleteButtonCommand = new Command((value) => DeleteButtonClicked(value as UserInfo));
        }
        #endregion

        #region Commands
        /// <summary>
        /// Opens the server picker modally with a fresh LoginPage and this view model as targets,
        /// preselecting the current server.
        /// </summary>
        async void SelectServerClicked()
        {
            var page = new LoginPage();
            SelectServer selectServer = new SelectServer(AllServers);
            selectServer.SetTargetPage(page);
            selectServer.SetTargetViewmodel(this);
            selectServer.SelectedServer = SelectedServer;
            await Application.Current.MainPage.Navigation.PushModalAsync(selectServer);

        }

        /// <summary>
        /// Reloads the saved-account data through LoadData; deletion calls it to refresh the list.
        /// </summary>
        public void RealAccountClicked()
        {
            LoadData();
        }

        /// <summary>
        /// Asks for confirmation first; the record is only marked with Constants.RecordDeleted and
        /// written back through UpdateRecord, whose returned tuple carries the error state in its
        /// second item.
        /// </summary>
        private void DeleteButtonClicked(UserInfo userinfo)
        {
            var title = "Delete User";
            var msg = "Are you sure you want to delete " + userinfo.UserName + "?";
            var confirmcfg = new ConfirmConfig()
            {
                Title = title,
                Message = msg,
                CancelText = "No",
                OkText = "Yes",
                OnAction = (res) =>
                {
                    if (res)
                    {
                        IsBusy = true;
                        userinfo.IsDeleted = Constants.RecordDeleted;
                        var result = Service.Instance().ClientAccessManager.UpdateRecord(userinfo);
                        if (result.Item2.HasError)
                        {
                            var toastconfig = new ToastConfig("There is a database error. \nPlease try again later.") { BackgroundColor = System.Drawing.Color.Red };
                            UserDialogs.Instance.Toast(toastconfig);
                            this.IsBusy = false;
                        }
                        else
                        {
                            // The typed name is lowercased before comparing with the stored name,
                            // so this clears the form only when the stored name is itself
                            // lowercase. Separately, the form is cleared when no remaining entry
                            // in ServerUsersInfoList matches Username.
                            if (UsernameString != null)
                            {
                                if (UsernameString.ToLower() == userinfo.UserName)
                                {
                                    ClearLoginForm();
                                }
                            }
                            if (ServerUsersInfoList.Where(user => user.UserName == Username).ToList().Count <= 0)
                            {
                                ClearLoginForm();
                            }
                            RealAccountClicked();
                            this.IsBusy = false;
                        }


                    }
                }
            };
            UserDialogs.Instance.Confirm(confirmcfg);
        }


        #endregion
        #region Public Methods
        public UserInfo UserInfo { get => test; set => test = value; }

        public ObservableCollection<UserInfo> ServerUsersInfoList { get => serverusersinfolist; set => serverusersinfolist = value; }

        public bool IsSolleFenServerSelected { set => isSolleFenServerSelected = value; }
        public string Version { get; } = "Version:" + AppInfo.VersionString;
        public string UsernameString { get => usernamestring; set => usernamestring = value; }
        public string PasswordString { get => passwordstring; set => passwordstring = value; }
        public string LoadingMsg { set => loadingmsg = value; }
        public bool Loading { set => loading = value; }
        public bool AutoLogin { set => autologin = value; }
        public bool IsServerSelected { set => _isServerSelected = value; }
        /// <summary>
        /// Unlike most properties here, setting the server raises a change notification, so bound
        /// views update when it is assigned in code.
        /// </summary>
        public Server SelectedServer { get => selectederver; set { selectederver = value; OnPropertyChanged(); } }
        public bool IsUNEmpty { set => isunempty = value; }
        public double LiveWidthRequest { set => livewidthrequest = value; }
        public double DemoWidthRequest { set => demowidthrequest = value; }

        public bool IsServerEmpty { set => isserverempty = value; }
        public bool IsPWEmpty { set => ispwempty = value; }

        #endregion
        async void LoginButtonClicked()
        {
            // Every early return inside the try still passes through finally, which resets
            // Loading, IsBusy and LoginClicked, so a failed validation never leaves the screen
            // busy.
            try
            {
                LoginClicked = true;

                // Checks run in order server, username, password; the first failure shows a toast
                // and stops, and the empty-field flags mark which input was missing.
                if (SelectedServer == null)
                {
                    Service.ShowToast("Please select server");
                    return;
                }
                if (string.IsNullOrEmpty(UsernameString))
                {
                    Service.ShowToast("Please Enter Username");
                   IsUNEmpty = true;
                    return;
                }
                if (string.IsNullOrEmpty(PasswordString))
                {
                    Service.ShowToast("Please Enter Password");
                    IsPWEmpty = true;
                    return;
                }
                LoadingMsg = "Please Wait...";
                Loading = true;
                IsBusy = true;
                bool isConnected = Service.IsInternetConnected();

                // Without a connection the form is cleared as well, so the user must re-enter
                // credentials.
                if (!isConnected)
                {
                    Loading = false;
                    ClearLoginForm();
                    Service.ShowToast("Internet Disconnected. Please try it again.");
                    IsBusy = false;
                    return;
                }
                if (SelectedServer.IP == "")
                {
                    Service.ShowToast("Server address is empty. Please try again or contact our support team.");
                    IsBusy = false;
                    return;
                }
                // A separate throwaway client probes the web API first, built from the login
                // protocol, the server IP and the API path; a false result stops before any login
                // attempt.
                var testapiclient = new CmdComClient(Constants.LoginWebAPIProtocol + "://" + SelectedServer.IP + Constants.WebAPIPath, 40, "");
                var testresult = testapiclient.PublicAccount.TestApi();
                if (testresult == false)
                {
                    Service.ShowToast("No Network Connection or Server is out of service. Please check your Network Setting or try it again.");
                    IsBusy = false;
                    return;
                }

                // The login client is fetched or created per device ID and server IP, and
                // App.TcpClient gets this view model and server as its login target before
                // Cmd_Login runs, since its LoginResponse is read right after a successful reply.
                var client = CmdClientManager.GetOrCreate(Service.DeviceID, SelectedServer.IP, 40);
                App.TcpClient.SetLoginTarget(this, SelectedServer);
                var result = client.Cmd_Login(UsernameString, PasswordString, Service.ApplicationVersion, Service.DeviceID);

                if (!result.HasError)
                {
                    var res = result.Value;
                    // The reply string must be exactly "OK"; any other text is the server's
                    // message and is shown as a toast.
                    if (res != "OK")
                    {
                        Service.ShowToast(res);
                        Loading = false;
                        IsBusy = false;
                        return;
                    }
                    else
                    {
                        // Credentials are copied from the form into Username and Password only
                        // after a confirmed login.
                        Username = UsernameString;
                        Password = PasswordString;
                        AutoLogin = true;

                        // The user ID the server's login reply names.
                        Service.HydraUserID = App.TcpClient.LoginResponse.UserId;

                        var p = new HomePage();
                        Service.LoginToHomePage(p);
                        Loading = false;
                    }
                    IsBusy = false;
                }
                else
                {
                    // A client error is rethrown so the catch below logs it alongside any other
                    // failure.
                    throw new Exception(result.Exception.Message);
                }
            }
            catch (Exception ex)
            {
                Service.Instance().Log("Login Page Error:" + ex.ToString());
                IsBusy = false;
                return;
            }
            finally
            {
                Loading = false;
                IsBusy = false;
                LoginClicked = false;
            }
        }

        /// <summary>
        /// Only a successful fingerprint authentication continues; a failed or cancelled one does
        /// nothing.
        /// </summary>
        async void AskForFingerprintLogin()
        {
            var request = new AuthenticationRequestConfiguration("Fingerprint", "Please provide your fingerprint to authenticate.");
            var result = await CrossFingerprint.Current.AuthenticateAsync(request);
            if (result.Authenticated)
            {
                DirectLogin();
            }
        }

        async void DirectLogin()
        {
            LoginClicked = true;
            AutoLogin = true;
            // Stops silently on a database error, when no stored user exists, or when that user's
            // IP is blank.
            var tuple = DatabaseConfiguration.GetRecentUser();
            if (tuple.Item2.HasError)
            {
                return;
            }

            var userlogininfo = tuple.Item1;
            if (userlogininfo == null)
            {
                return;
            }
            if (userlogininfo.IP == null || userlogininfo.IP == "")
            {
                await Task.Run(() => { });
                return;
            }


            Username = userlogininfo.UserName;
            Password = userlogininfo.Password;
            // The stored IP must match a known server; if none does, the first entry of AllServers
            // is selected but no login is attempted, so AllServers must hold at least one server.
            var list = AllServers.Where(x => x.IP == userlogininfo.IP).ToList();
            if (list.Count < 1)
            {
                SelectedServer = AllServers[0];
                return;
            }
            SelectedServer = list[0];
            // LoginButtonClicked contains no await, so it runs to completion before the flags
            // below are reset.
            LoginButtonClicked();
            Loading = false;
            IsBusy = false;
            LoginClicked = false;
        }

        public override void OnCallBack()
        {
        }

        #region Public Methods
        public bool LoginClicked { get => loginclicked; internal set => loginclicked = value; }

        #endregion

        /// <summary>
        /// On iOS with the home page on top, it goes straight to the server picker. Otherwise the
        /// new view model is linked back here with FromLogin set; when IsCreate is true the form is
        /// prefilled from the typed username and UserInfo, which must not be null, and shown
        /// directly, with the server picked by SelectServerByDefault from the current server and
        /// the AllowDemoAccount result; otherwise the server picker opens.
        /// </summary>
        public async void CreateDemoClicked()
        {
            var page = new CreateDemoPage();
            var viewmodel = new CreateDemoViewModel();
            BindingContext = viewmodel;
            var selectserver = new SelectServer(AllServers);
            selectserver.SetTargetPage(page);
            selectserver.SetTargetViewmodel(viewmodel);
            if (Device.RuntimePlatform == Device.iOS && Application.Current.MainPage.Navigation.NavigationStack.Last().GetType() == typeof(HomePage))
            {
                selectserver.SelectedServer = SelectedServer;
                await Application.Current.MainPage.Navigation.PushModalAsync(selectserver);
            }
            else
            {
                viewmodel.LoginViewModel = this;
                viewmodel.FromLogin = true;
                bool iscreate = viewmodel.IsCreate;
                if (iscreate)
                {
                    var demogranted = UtilFunctions.AllowDemoAccount(this.AllServers);
                    viewmodel.FullName = UsernameString;
                    viewmodel.Email = UserInfo.Email;
                    viewmodel.isEnabled = true;
                    viewmodel.SelectedServer = UtilFunctions.SelectServerByDefault(SelectedServer, demogranted);

                    viewmodel.Phone = UserInfo.Phone;
                    viewmodel.Country = UserInfo.Country;
                    viewmodel.Deposit = UserInfo.DepositAmount;
                    viewmodel.Address = UserInfo.Address;

                    // A new CreateDemoPage is kept in pagereference and bound to the prefilled
                    // view model; the page created at the top of this method serves only as the
                    // picker's target.
                    pagereference = new CreateDemoPage();
                    pagereference.BindingContext = viewmodel;

                    pagereference.IsVisible = true;
                    await Application.Current.MainPage.Navigation.PushModalAsync(pagereference);
                }
                else
                {
                    selectserver.SelectedServer = SelectedServer;
                    await Application.Current.MainPage.Navigation.PushModalAsync(selectserver);
                }
            }
        }
    }
}
