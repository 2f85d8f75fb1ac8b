/*
 * Gathers input for a new user through write-only properties and keeps the chosen server, which
 * the modal selection page can set through SelectedServer. The constructor binds three commands to
 * handlers. Login takes the first stored user and resets login-related preferences and settings
 * before updating that user's checked flag in the database. RefreshUserInfoDatabase rebuilds the
 * stored user record from saved preferences, falling back to the values typed here.
 */
using Acr.UserDialogs;
using System;
using System.Windows.Input;
using GarmeNix.Views;
using Xamarin.Forms;
using System.Linq;
using Xamarin.Essentials;
using GarmeNix.Responses;

namespace GarmeNix.ViewModels
{
    public partial class AddUserViewModel : BaseViewModel
    {
        /// <summary>
        /// Filled only through the write-only LoginViewModel property.
        /// </summary>
        private LoginViewModel loginViewModel;
        public LoginViewModel LoginViewModel { set => loginViewModel = value; }
        private readonly ICommand loginCommand;
        private readonly ICommand createCommand;
        private readonly ICommand selectServerCommand;
        public ICommand CreateButtonCommand { get; }
        public ICommand LoginButtonCommand { get; }
        public ICommand SelectServerCommand { get; }

        private string _UsernameString;
        private bool _AutoLogin;
        private string _PasswordString;
        private string fullname;
        private bool _isEnabled;
        private string country;
        private string deposit;
        private string address;
        private string phone;
        private string email;
        public void Login()
        {
            // FirstOrDefault gives null when no user is stored, and that null is passed on
            // unchanged.
            var selectedUser = DatabaseHelper.GetUserInfo().FirstOrDefault();
            RefreshingAndLogout(selectedUser);
        }
        /// <summary>
        /// The preference flags and cached basket settings are cleared before the database update,
        /// so the stored user is marked after the session state is reset.
        /// </summary>
        private void RefreshingAndLogout(UserInfo selectedUser)
        {
            Preferences.Set("IsUserLoggedIn", false);
            Preferences.Set("IsMtOpenned", false);
            Settings.wasChecked = false;
            Settings.setChecked = false;
            Settings.BasketValue = string.Empty;
            Settings.AppearanceBasket = string.Empty;
            DatabaseHelper.UpdateCheckedProp(selectedUser);
        }

        private void RefreshUserInfoDatabase()
        {
            // Runs only when at least one login response is stored; otherwise the user table is
            // left untouched.
            if (DatabaseHelper.GetLoginResponseS().Count != 0)
            {
                // The table is dropped first, then exactly one record is added in its place.
                DatabaseHelper.DropTableUserInfoResponse();
                // Each Preferences.Get returns the saved value when its key exists and the local
                // field otherwise, so saved preferences win over typed input; _selectedServer must
                // be non-null because its members are read as defaults even when a saved value
                // exists.
                DatabaseHelper.AddUserInfo(new UserInfo
                {
                    UserName = _UsernameString,
                    CheckedRetype = _AutoLogin,
                    Password = _PasswordString,
                    GeneralUserName = Preferences.Get("UserPreference", _UsernameString),
                    GeneralPassword = Preferences.Get("PasswordPreference", _PasswordString),
                    SelectedServer = Preferences.Get("SelectedServerPreference", _selectedServer.Name),
                    ServerDescription = Preferences.Get("ServerDescriptionPreference", _selectedServer.Description),
                    ServerIpAddress = Preferences.Get("ServerIpAddressPreference", _selectedServer.IPAddress),
                    ServerPortNumber = Preferences.Get("ServerPortNumberPreference", _selectedServer.Port),
                    SelectedServerId = Preferences.Get("SelectedServerIdPreference", _selectedServer.Id),
                    HashKey = Preferences.Get("HashKeyPreference", Strings.THASH_PROD.ToUpper()),
                    AppearanceBasket = Settings.AppearanceBasket
                });
            }
        }


        /// <summary>
        /// Write-only setters like this one only fill backing fields that the record-building code
        /// reads later.
        /// </summary>
        public string UsernameString
        {
            set => _UsernameString = value;
        }

        public bool AutoLogin
        {
            set => _AutoLogin = value;
        }

        public string PasswordString
        {
            set => _PasswordString = value;
        }

        #region custom servers
        /// <summary>
        /// Stays null until something assigns SelectedServer.
        /// </summary>
        private Server _selectedServer;
        #endregion

        public AddUserViewModel()
        {
            CreateButtonCommand = new Command(AddUserClicked);
            LoginButtonCommand = new Command(LoginButtonClicked);
            SelectServerCommand = new Command(SelectServerClicked);
        }
        public string FullName
        {
            set => fullname = value;
        }
        public bool isEnabled
        {
            set => _isEnabled = value;
        }
        public string Country
        {
            set => country = value;
        }
        public string Deposit
        {
            set => deposit = value;
        }
        public string Address
        {
            set => address = value;
        }
        public string Phone
        {
            set => phone = value;
        }
        public string Email
        {
            set => email = value;
        }
        /// <summary>
        /// Readable and writable so code holding this instance, such as the selection page, can
        /// read or replace the chosen server.
        /// </summary>
        public Server SelectedServer
        {
            get => _selectedServer;
            set => _selectedServer = value;
        }

        /// <summary>
        /// As an async void handler, exceptions thrown during the push are not returned to the
        /// command.
        /// </summary>
        private async void SelectServerClicked()
        {
            // The push runs on the UI thread, and this await finishes once the modal push has
            // completed.
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                // This view model is handed to the page, giving it access to SelectedServer.
                await Application.Current.MainPage.Navigation.PushModalAsync(new SelectServerPage(this), true);
            });
        }

        public override void OnCallBack()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
            });
        }

    }
}
