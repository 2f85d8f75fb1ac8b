/*
 * Backs the screen that lists saved accounts and switches between them. It loads the stored
 * accounts and matches each one to its server entry. It also exposes the current account's
 * balance, login, name, logo and password state as bindable properties. Commands let the user log
 * in with a picked account, remove one, or switch to another. Those flows go through confirmation
 * dialogs, the local database and a remote logout call, then open a pre-filled login modal.
 * RefreshUserInfoDatabase is the shared step that re-reads the stored user and current account,
 * fills the bound properties, flags an account as selected when none is, and ends with
 * Vx.CallBack.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using NavigationPage = GarmeNix.Services.NavPages.NavigationPage;

namespace GarmeNix.ViewsModels

{
    public class UsersViewModel : BaseViewModel
    {
        private readonly ICommand changedUserCommand;
        private readonly ICommand addClientCommand;
        private readonly ICommand deleteUserCommand;
        private readonly ICommand loginCommand;
        /// <summary>
        /// Backing field for CurrentUser; RefreshUserInfoDatabase reads it directly right after
        /// assigning through the setter, to decide which values to show.
        /// </summary>
        private UserInfo currentUser;
        private string _selectedUser;
        /// <summary>
        /// The account the commands act on: set from the tapped item in ChangedUserClicked, rebuilt
        /// from the current stored account in RefreshUserInfoDatabase, and cleared after a
        /// successful delete.
        /// </summary>
        private UserInfo selectedUser;
        /// <summary>
        /// Password used by Login and SetUsername; RefreshUserInfoDatabase fills it from the last
        /// login or clears it.
        /// </summary>
        private string _PasswordString;
        private bool _AutoLogin;
        private long _Balance;
        private string _Username;
        private long _AccountID;
        private string _ServerName;
        private string _FullName;
        private string _CompanyLogo;
        /// <summary>
        /// Keeps the previous logo path when RefreshUserInfoDatabase swaps in a different one.
        /// </summary>
        private string _CompanyLogoBackup;
        private bool _isConnected;
        private ObservableCollection<UserInfo> allUserinfo;

        /// <summary>
        /// Raises a change only when a different reference is assigned, so assigning the same
        /// object again notifies nothing.
        /// </summary>
        public UserInfo CurrentUser
        {
            set
            {
                if (currentUser != value)
                {
                    currentUser = value;
                    OnPropertyChanged(nameof(CurrentUser));
                }
            }
        }

        public string selectedUserName
        {
            set
            {
                if (_selectedUser != value)
                {
                    _selectedUser = value;
                    OnPropertyChanged(nameof(selectedUserName));
                }
            }
        }

        public string PasswordString
        {
            set
            {
                if (_PasswordString != value)
                {
                    _PasswordString = value;
                    OnPropertyChanged(nameof(PasswordString));
                }
            }
        }

        public bool AutoLogin
        {
            set
            {
                if (_AutoLogin != value)
                {
                    _AutoLogin = value;
                    OnPropertyChanged(nameof(AutoLogin));
                }
            }
        }

        public long Balance
        {
            set
            {
                if (_Balance != value)
                {
                    _Balance = value;
                    OnPropertyChanged(nameof(Balance));
                }
            }
        }

        public string Username
        {
            set
            {
                if (_Username != value)
                {
                    _Username = value;
                    OnPropertyChanged(nameof(Username));
                }
            }
        }

        public long AccountID
        {
            set
            {
                if (_AccountID != value)
                {
                    _AccountID = value;
                    OnPropertyChanged(nameof(AccountID));
                }
            }
        }

        public string ServerName
        {
            set
            {
                if (_ServerName != value)
                {
                    _ServerName = value;
                    OnPropertyChanged(nameof(ServerName));
                }
            }
        }

        public string FullName
        {
            set
            {
                if (_FullName != value)
                {
                    _FullName = value;
                    OnPropertyChanged(nameof(FullName));
                }
            }
        }

        public string CompanyLogo
        {
            set
            {
                if (_CompanyLogo != value)
                {
                    _CompanyLogo = value;
                    OnPropertyChanged(nameof(CompanyLogo));
                }
            }
        }

        public string CompanyLogoBackup
        {
            set
            {
                if (_CompanyLogoBackup != value)
                {
                    _CompanyLogoBackup = value;
                    OnPropertyChanged(nameof(CompanyLogoBackup));
                }
            }
        }

        public bool IsConnected
        {
            set
            {
                if (_isConnected != value)
                {
                    _isConnected = value;
                    OnPropertyChanged(nameof(IsConnected));
                }
            }
        }

        /// <summary>
        /// UpdateUserList replaces the whole collection, so bindings get one property change and
        /// then collection-change events for each added item.
        /// </summary>
        public ObservableCollection<UserInfo> AllUserinfo
        {
            get => allUserinfo;
            set
            {
                if (allUserinfo != value)
                {
                    allUserinfo = value;
                    OnPropertyChanged(nameof(AllUserinfo));
                }
            }
        }

        /// <summary>
        /// Filled once in the constructor and never null afterwards; UpdateUserList looks entries
        /// up here by server name to attach download and easy URLs.
        /// </summary>
        public List<Server> Servers { get; }
        public ICommand ChangedUserCommand { get; }
        public ICommand AddClientCommand { get; }
        public ICommand DeleteUserCommand { get; }
        public ICommand LoginCommand { get; }

        /// <summary>
        /// Commands are wired first, then the server list is loaded, then the account list is
        /// built; the list build depends on Servers being set.
        /// </summary>
        public UsersViewModel()
        {
            ChangedUserCommand = new Command(ChangedUserClicked);
            AddClientCommand = new Command(AddClient);
            DeleteUserCommand = new Command(DeleteUserClicked);
            LoginCommand = new Command(Login);
            // Blocks on Result, so the constructor waits for the server list; a null response
            // leaves an empty list, and every server lookup then gives null URLs.
            var a = Vx.VxDatabase.GetServerList().Result;
            if (a != null)
                Servers = a.Data;
            else
                Servers = new List<Server>();
            // UpdateUserList is async void, so the constructor returns once it reaches its first
            // await, before AllUserinfo is filled.
            UpdateUserList();
        }

        /// <summary>
        /// Navigation happens in whatever registered for NavPageMessage on the default messenger.
        /// </summary>
        public void AddClient()
        {
            WeakReferenceMessenger.Default.Send(new NavPageMessage(NavigationPage.AddClientP));
        }

        /// <summary>
        /// Checks the selection and password, finds the stored account that matches the selected
        /// user, and hands it to SetUsername. Every failure shows a prompt and returns without
        /// trying to log in.
        /// </summary>
        private async void Login()
        {
            if (selectedUser == null)
            {
                var result = await Dialogs.PromptAsync("Please select a client and Enter Password!", "Login to Vertex", Strings.ok, Strings.cancel, null, InputType.Name);
                return;
            }
            else if (selectedUser == null || string.IsNullOrWhiteSpace(_PasswordString))
            {
                var result = await Dialogs.PromptAsync("Please select a client / fill in password + server!", "Login to Vertex", Strings.ok, Strings.cancel, null, InputType.Name);
                return;
            }

            // Reads the stored accounts synchronously; a null list, an empty list and a list with
            // no match all end in the same prompt.
            var list = Vx.VxDatabase.GetAccounts().Result;
            if (list != null)
            {
                if (list.Any())
                {
                    // Both the login and the server must match, so the same login on two servers
                    // counts as two different accounts.
                    var account = list.FirstOrDefault(x => x.login == selectedUser.Login && x.server == selectedUser.CompanyName);
                    if (account != null)
                        SetUsername(account);
                    else
                    {
                        var result = await Dialogs.PromptAsync("No client selected!", "Select a client", Strings.ok, Strings.cancel, null, InputType.Name);
                        return;
                    }
                }
                else
                {
                    var result = await Dialogs.PromptAsync("No client selected!", "Select a client", Strings.ok, Strings.cancel, null, InputType.Name);
                    return;
                }
            }
            else
            {
                var result = await Dialogs.PromptAsync("No client selected!", "Select a client", Strings.ok, Strings.cancel, null, InputType.Name);
                return;
            }
        }

        /// <summary>
        /// Passes the account's login and server plus the current _PasswordString to Vx.Login,
        /// along with a success callback and a failure callback. Both callbacks do their UI work
        /// through BeginInvokeOnMainThread. On success, FTRLoginPage is pushed when x.FTR is set,
        /// and LoginPage otherwise.
        /// </summary>
        public void SetUsername(Account account)
        {
            var login = Vx.Login(account.login, _PasswordString, account.server, false,
                async (x) =>
                {
                    var logos = Vx.API.GetCompanyLogo();
                    // When no logos come back, an empty Logos object is passed instead, so the
                    // login pages always receive a non-null value.
                    if (logos != null)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (x.FTR != null)
                                await Current.MainPage.Navigation.PushModalAsync(new FTRLoginPage(x, logos));
                            else
                                await Current.MainPage.Navigation.PushModalAsync(new LoginPage(x, logos));
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (x.FTR != null)
                                await Current.MainPage.Navigation.PushModalAsync(new FTRLoginPage(x, new Logos()));
                            else
                                await Current.MainPage.Navigation.PushModalAsync(new LoginPage(x, new Logos()));
                        });
                    }
                },
                (x) =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // A null Message makes the lifted comparison false, so that case falls
                        // through to the text matching below. A server error with a message of,
                        // say, 40 characters is shown as it is.
                        if (x.StatusCode == HttpStatusCode.InternalServerError && x.Message?.Length < 100)
                        {
                            await Dialogs.AlertAsync(x.Message, "Issue found", Strings.ok);
                        }
                        else
                        {
                            // The checks run in order: "exceeded", then "123" or "invalid login",
                            // then "135", all case-insensitive substring searches. If nothing
                            // matches, msg stays empty and the alert ends right after "because".
                            string msg = "";
                            if (x.ResponseContent.IndexOf("exceeded", StringComparison.OrdinalIgnoreCase) >= 0)
                                msg = "you’re trying to login too many times";
                            else if ((x.ResponseContent.IndexOf("123", StringComparison.OrdinalIgnoreCase) >= 0 || x.ResponseContent.IndexOf("invalid login", StringComparison.OrdinalIgnoreCase) >= 0))
                            {
                                msg = "the username or password is incorrect. Make sure you typed the right password, and that your username is correct. Note that the username must include the series name. For example, if you want to log in with username 100, you must type 'REAL\\100' for real accounts, & 'DEMO\\100' for demo accounts";
                            }
                            else if (x.ResponseContent.IndexOf("135", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                msg = "you haven't setup your client portal Id";
                            }

                            await Dialogs.AlertAsync($"Cannot login to your account because { msg}", "Cannot Login", Strings.ok);

                        }

                    });
                });
        }

        /// <summary>
        /// Rebuilds AllUserinfo from the stored accounts and then always runs
        /// RefreshUserInfoDatabase. A null or empty list leaves the previous collection in place.
        /// </summary>
        private async void UpdateUserList()
        {
            var list = await Vx.VxDatabase.GetAccounts();
            if (list != null)
            {
                if (list.Any())
                {
                    AllUserinfo = new ObservableCollection<UserInfo>();
                    // Descending order on a bool puts the selected account first. The sort is
                    // stable, so the rest keep their stored order.
                    foreach (var item in list.OrderByDescending(x => x.is_selected))
                    {
                        // An account whose server name is not in Servers still gets listed, with
                        // Download_URL and EasyUrl left null.
                        var server = Servers.FirstOrDefault(x => x.ServerName == item.server);
                        allUserinfo.Add(new UserInfo { AccountID = item.AccountID, Balance = item.Balance, fullname = item.fullname, HasImage = item.HasImage, is_selected = item.is_selected, Login = item.login, plus_ftr = item.plus_ftr, CompanyName = item.server, Download_URL = server?.Download_URL, EasyUrl = server?.EasyUrl });
                    }
                }
            }
            RefreshUserInfoDatabase();
        }

        /// <summary>
        /// The deletion runs in the dialog's OnAction callback and only when confirmed. Success
        /// clears the selection and rebuilds the list; failure only shows a toast.
        /// </summary>
        private async void DeleteUserClicked(object obj)
        {
            if (selectedUser != null)
            {
                var confirmConfig = new ConfirmConfig()
                {
                    Message = "Are You sure you want to delete the selected user " + selectedUser.Login,
                    OkText = "OK",
                    CancelText = "Cancel",
                    Title = "ZenvoVan",
                    OnAction = (confirmed) =>
                    {
                        if (confirmed)
                        {
                            var a = Vx.VxDatabase.DeleteAccount(selectedUser);
                            if (a)
                            {
                                Dialogs.Toast("User deleted!", TimeSpan.FromSeconds(3));
                                // Cleared before the rebuild so that RefreshUserInfoDatabase can
                                // set it again from the current stored account.
                                selectedUser = null;
                                UpdateUserList();
                            }
                            else
                            {
                                Dialogs.Toast("No user deleted!", TimeSpan.FromSeconds(3));
                            }
                        }
                    }
                };
                var b = await UserDialogs.Instance.ConfirmAsync(confirmConfig);
            }
            else
            {
                await UserDialogs.Instance.AlertAsync("Please select a client to remove", "Log out Client", Strings.ok);
            }
        }

        /// <summary>
        /// A UserInfo argument becomes the selection and starts the switch flow. Any other argument
        /// offers to remove the existing selection. With neither, nothing happens.
        /// </summary>
        public void ChangedUserClicked(object obj)
        {
            // The pattern variable shadows the field, which is why the field is written through
            // this.
            if (obj is UserInfo selectedUser)
            {
                this.selectedUser = selectedUser;
                ReloginUser();
            }
            else if (this.selectedUser != null)
            {
                var confirmConfig = new ConfirmConfig()
                {
                    Message = "Are You sure you want to remove " + this.selectedUser.Login + " from app?",
                    OkText = "OK",
                    CancelText = "Cancel",
                    Title = "ZenvoVan",
                    OnAction = async (confirmed) =>
                    {
                        if (confirmed)
                        {
                            // After a successful removal, the view is refreshed and the list
                            // rebuilt. The app then logs into whatever account the database
                            // returns next, or sends the Login page message when none is left.
                            if (Vx.VxDatabase.DeleteAccount(this.selectedUser))
                            {
                                Dialogs.Toast(this.selectedUser.Login + " removed from app!", TimeSpan.FromSeconds(3));
                                RefreshUserInfoDatabase();
                                UpdateUserList();
                                var user = await Vx.VxDatabase.GetAccount();
                                if (user != null)
                                {
                                    SetUsername(user);
                                }
                                else
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        WeakReferenceMessenger.Default.Send(new NavPageMessage(NavigationPage.Login));
                                    });
                                }
                            }
                            else
                            {
                                Dialogs.Toast("No user deleted!", TimeSpan.FromSeconds(3));
                            }
                        }
                    }
                };
                // Not awaited, so this method returns before the user answers.
                UserDialogs.Instance.ConfirmAsync(confirmConfig);
            }
        }

        /// <summary>
        /// After the user confirms, shows a "Switching Accounts" alert and awaits the database
        /// logout. A non-null result continues into RefreshingAndLogout with the selectedUser field
        /// as it is at that moment; a null result shows "No user logout!".
        /// </summary>
        public async void ReloginUser()
        {
            var logoutConfirmConfig = new ConfirmConfig()
            {
                Message = "Are You sure you want to log out and log in with selected account?",
                OkText = "OK",
                CancelText = "Cancel",
                Title = "ZenvoVan",
                OnAction = async (confirmed) =>
                {
                    if (confirmed)
                    {
                        UserDialogs.Instance.Alert(new AlertConfig() { Message = "Switching Accounts", OkText = null });
                        // ConfigureAwait(false) lets the continuation run off the UI thread; the
                        // navigation in RefreshingAndLogout is marshalled through
                        // BeginInvokeOnMainThread.
                        await Vx.VxDatabase.Logout().ContinueWith(async b =>
                        {
                            if (b.Result != null)
                            {
                                RefreshingAndLogout(selectedUser);
                            }
                            else
                            {
                                await UserDialogs.Instance.AlertAsync(new AlertConfig() { Message = "No user logout!", OkText = Strings.ok });
                            }
                        }).ConfigureAwait(false);
                    }
                }
            };
            await UserDialogs.Instance.ConfirmAsync(logoutConfirmConfig);
        }

        /// <summary>
        /// Finds the stored account for the chosen user, saves it, refreshes, then sends a remote
        /// logout with the current session's credentials. Whether that succeeds or fails, the
        /// accounts page is popped and a login modal pre-filled with the stored login, password and
        /// server is pushed. FTRLoginPage is used when plus_ftr is above 0.
        /// </summary>
        private async void RefreshingAndLogout(UserInfo selectedUser)
        {
            var account = await Vx.VxDatabase.GetAccountFromUserinfo(selectedUser);
            if (account != null)
            {
                if (Vx.VxDatabase.UpdateAccount(account))
                {
                    RefreshUserInfoDatabase();
                    var result = await Vx.API.LogOutAccount(new LogOutAccountRequest
                    {
                        clienthash = Vx.Userinfo.Clienthash,
                        login = Vx.Userinfo.Login,
                        password = Vx.Userinfo.Password,
                        type = 1
                    });
                    // Fetched before checking the logout result so both branches pass the same
                    // logos; unlike SetUsername, a null value is passed on as it is.
                    var logos = Vx.API.GetCompanyLogo();
                    // Code 0 takes the success path; any other code shows the logout-unsuccessful
                    // alert but still opens the login modal.
                    if (result.Code == 0)
                    {
                        UserDialogs.Instance.Alert(new AlertConfig() { Title = "Logging Out.", Message = result.Message, OkText = null });
                        // Replaced only after its credentials have been sent in the logout request
                        // above.
                        Vx.Userinfo = new Userinfo();
                        if (account.plus_ftr > 0)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // Pops the accounts screen first so the login modal sits on the
                                // page beneath it.
                                await App.NavigatePage.PopAsync();
                                await Current.MainPage.Navigation.PushModalAsync(new FTRLoginPage(new Userinfo { Login = account.login, Password = account.pass, Type = 1, Server = account.server, SaveDetails = true, Balance = 0 }, logos));
                            });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await App.NavigatePage.PopAsync();
                                await Current.MainPage.Navigation.PushModalAsync(new LoginPage(new Userinfo { Login = account.login, Password = account.pass, Type = 1, Server = account.server, SaveDetails = true, Balance = 0 }, logos));
                            });

                        }
                    }
                    else
                    {
                        await UserDialogs.Instance.AlertAsync(Strings.logoutunsuccessful, Strings.logout, Strings.ok);
                        if (account.plus_ftr > 0)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await App.NavigatePage.PopAsync();
                                // On this path Type comes from the login's first character: "100"
                                // gives 0 and "200" gives 1. The success path always uses 1.
                                await Current.MainPage.Navigation.PushModalAsync(new FTRLoginPage(new Userinfo { Login = account.login, Password = account.pass, Type = account.login.StartsWith("1") ? 0 : 1, Server = account.server, SaveDetails = true, Balance = 0 }, logos));
                            });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await App.NavigatePage.PopAsync();
                                await Current.MainPage.Navigation.PushModalAsync(new LoginPage(new Userinfo { Login = account.login, Password = account.pass, Type = account.login.StartsWith("1") ? 0 : 1, Server = account.server, SaveDetails = true, Balance = 0 }, logos));
                            });

                        }
                    }
                }
                else
                {
                    // A failed save and a missing account both end in the same "No selected User!"
                    // alert.
                    await UserDialogs.Instance.AlertAsync(new AlertConfig() { OkText = "OK", Title = "No User!", Message = "No selected User!" });
                }
            }
            else
            {
                await UserDialogs.Instance.AlertAsync(new AlertConfig() { OkText = "OK", Title = "No User!", Message = "No selected User!" });
            }
        }

        /// <summary>
        /// Reads the stored user synchronously and hides any loading indicator. With a non-empty
        /// login, it copies that user's fields into the bound properties and rebuilds selectedUser
        /// from the current account; otherwise it resets them to 0 and empty strings. Logo,
        /// connection and password state then come from Vx.Userinfo.
        /// </summary>
        void RefreshUserInfoDatabase()
        {
            var userinfo = Vx.VxDatabase.GetUserinfo();
            CurrentUser = userinfo.Result;
            Dialogs.HideLoading();
            if (currentUser != null && !string.IsNullOrEmpty(currentUser.Login))
            {
                var account = Vx.VxDatabase.GetCurrentAccount().Result;
                if (account != null)
                {
                    // Only login, server, full name and image flag are copied from the current
                    // account.
                    selectedUser = new UserInfo
                    {
                        Login = account.login,
                        CompanyName = account.server,
                        fullname = account.fullname,
                        HasImage = account.HasImage
                    };
                }
                if (currentUser.Balance == 0 || currentUser.EasyUrl != null)
                    CurrentUser = userinfo.Result;

                Balance = currentUser.Balance;
                Username = currentUser.Login;
                AccountID = currentUser.AccountID;
                ServerName = currentUser.CompanyName;
                FullName = currentUser.fullname;
            }
            else
            {
                Balance = 0;
                Username = "";
                AccountID = 0;
                ServerName = "";
                FullName = "";
            }
            // Logo, password and connection state are set only when a logo path exists; without
            // one, all four are reset.
            if (Vx.Userinfo != null && !string.IsNullOrEmpty(Vx.Userinfo.LogoPath))
            {
                CompanyLogo = Vx.Userinfo.LogoPath;
                // When EasyUrl differs from LoginEasyUrl and there is a selection, the password
                // and auto-login are cleared, the state is shown as not connected, and the
                // displayed fields switch to the selected user's values.
                if (Vx.Userinfo.EasyUrl != Vx.Userinfo.LoginEasyUrl && selectedUser != null)
                {
                    PasswordString = "";
                    AutoLogin = false;

                    if (Vx.Userinfo.LogoPath != _CompanyLogo)
                    {
                        CompanyLogoBackup = _CompanyLogo;
                        CompanyLogo = Vx.Userinfo.LogoPath;
                        OnPropertyChanged("CompanyLogo");
                    }
                    IsConnected = false;
                    Balance = selectedUser.Balance;
                    Username = selectedUser.Login;
                    AccountID = selectedUser.AccountID;
                    ServerName = selectedUser.CompanyName;
                    FullName = selectedUser.fullname;
                }
                else if (Vx.Userinfo.LastLogin != null)
                {
                    IsConnected = true;
                    PasswordString = Vx.Userinfo.LastLogin.login_details.pass;
                    AutoLogin = Vx.Userinfo.LastLogin.auto_login == 1;
                }
            }
            else
            {
                CompanyLogo = "";
                IsConnected = false;
                PasswordString = "";
                AutoLogin = false;
            }
            // If accounts exist but none is flagged, the first one is flagged and saved. For
            // example, with three unflagged accounts, result[0] becomes selected, and the next
            // UpdateUserList sorts it to the top.
            var result = Vx.VxDatabase.GetAccounts().Result;
            if (result != null && result.Count > 0)
            {
                if (!result.Any(x => x.is_selected))
                {
                    result[0].is_selected = true;
                    var b = Vx.VxDatabase.UpdateAccount(result[0]);
                }
            }

            Vx.CallBack();
        }

        /// <summary>
        /// Any callback into this view model re-runs the full refresh.
        /// </summary>
        public override void OnCallBack()
        {
            RefreshUserInfoDatabase();
        }
    }
}
