/*
 * Drives the sign-in form. The user picks a server through a modal SelectServerPage, which
 * receives this view model, and enters a username and password through the notifying properties.
 * Login needs a selected server. It shows a loading modal, resets the shared Client with the
 * server index and credentials, and checks internet access. It then saves the chosen server and
 * login config to Settings, replaces the loader with the home page and opens the client-side
 * popup. Two private helpers reload the user database or clear stored user and server data.
 */
using Acr.UserDialogs;
using MvvmHelpers;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
    public class AddClientViewModel : BaseViewModel
    {
        public ICommand SelectServerCommand { get; }
        public AddClientViewModel()
        {
            SelectServerCommand = new Command(SelectServerClicked);
            LoginButtonCommand = new Command(Login);
        }
        /// <summary>
        /// Opens the server picker as a modal page and passes this view model to it with
        /// SetTargetViewmodel. Login refuses to run until SelectedServer holds a value.
        /// </summary>
        async void SelectServerClicked()
        {
            var page = new SelectServerPage();
            page.SetTargetViewmodel(this);
            await App.NavigatePage.PushModalAsync(page);
        }

        /// <summary>
        /// Runs the whole sign-in in order: guard the server, push the loader, reset the client,
        /// check the network, persist settings, pop the loader, style the shell and go home. Each
        /// failure path pops or skips the loader so no modal is left behind.
        /// </summary>
        public void Login()
        {
            if (_selectedServer == null)
            {
                _ = UserDialogs.Instance.AlertAsync("Server not selected!", "", "OKAY");
                return;
            }

            /* Start the connection process.*/
            Application.Current.MainPage.Navigation.PushModalAsync(new ConnectionLoader(Client.connector.Localize("AppResourceMobile", "Updating Database")), false);

            // Client.reset receives the server index and the current credentials before the
            // connectivity check. The client is therefore reinitialised even when the device turns
            // out to be offline.
            Client.reset(_selectedServer.Index, _PasswordString, _UsernameString);
            // HasFlag tests only the Internet bit of NetworkAccess. On failure the loader pushed
            // above is popped, so the user is back on the form.
            if (!Connectivity.NetworkAccess.HasFlag(NetworkAccess.Internet))
            {
                UserDialogs.Instance.AlertAsync(null, Client.connector.Localize("AppResourceMobile", "LBL_SERVERCONNECTIONERROR"), "Ok", null);
                Application.Current.MainPage.Navigation.PopModalAsync(false);
                return;
            }

            // Settings are written only after the internet check passes. The server index goes
            // first, then the login config index read from the client's cliFile, and WriteConfig
            // persists both.
            Settings.settings.ConfigNames = _selectedServer.Index;
            /*Set the login config index*/
            Settings.settings.SetLoginData(Client.getInstance().cliFile.loginConfigs.Index);
            Settings.settings.WriteConfig();

            // The loader modal is closed before navigating, so the home page is not shown
            // underneath it.
            Application.Current.MainPage.Navigation.PopModalAsync(false);

            // The shell look is set before the home page is shown: styling is applied, the tab bar
            // is hidden and the nav bar is shown.
            ShellStyling.Styling();
            Shell.SetTabBarIsVisible(Application.Current.MainPage, false);
            Shell.SetNavBarIsVisible(Application.Current.MainPage, true);
            Service.LoginToHomePage(new Views.Pages.Fragment_Pages.Home_Pages.Fragment_HomePage());

            PopupDisplay.OpenClientSide(_UsernameString, _selectedServer.Index, _PasswordString);

        }

        public ICommand LoginButtonCommand
        {
            get;
        }
        public Responses.Server SelectedServer
        {
            set
            {
                _selectedServer = value;
            }
        }
        public string ServerName
        {
            set
            {
                _ServerName = value;
            }

        }
        public string UsernameString
        {
            get
            {

                return _UsernameString;
            }
            set
            {
                // Usernames are lowercased and every whitespace run is removed, so " Ab C " is
                // stored as "abc".
                _UsernameString = Regex.Replace(value.ToLower(), @"\s+", ""); ;
                OnPropertyChanged(nameof(UsernameString));
            }

        }
        public bool AutoLogin
        {
            set
            {
                _AutoLogin = value;
            }
        }
        public string PasswordString
        {
            get
            {
                return _PasswordString;
            }
            set
            {
                _PasswordString = value;
                OnPropertyChanged(nameof(PasswordString));
            }

        }

        private Responses.Server _selectedServer;
        private string _ServerName;
        private string _UsernameString;
        private bool _AutoLogin;
        private string _PasswordString;
        #region private

        /// <summary>
        /// Puts a loader page in front of the current page, then refreshes the user database and
        /// reselects the given user. It switches the shell to ProfilePage and reopens the
        /// client-side popup with the stored credentials.
        /// </summary>
        private void RefreshingAndLogout(UserInfo selectedUser)
        {
            Shell.Current.Navigation.InsertPageBefore(new ConnectionLoader(Client.connector.Localize("AppResourceMobile", "Loading the User Database...")), Shell.Current.CurrentPage);
            Shell.Current.Navigation.PopModalAsync(false);
            // ContinueWith runs SelectUser only after the UpdateDatabase task finishes. The chain
            // is not awaited, so the styling and navigation below run before that.
            Client.getInstance().UpdateDatabase().ContinueWith(task => Client.getInstance().SelectUser(selectedUser));

            ShellStyling.Styling();
            Shell.SetTabBarIsVisible(Application.Current.MainPage, false);
            Shell.SetNavBarIsVisible(Shell.Current.CurrentPage, true);
            Shell.Current.Navigation.RemovePage(Shell.Current.CurrentPage);
            Shell.Current.GoToAsync("//MainPage/ProfilePage", false);

            PopupDisplay.OpenClientSide(_UsernameString, _selectedServer.Index, _PasswordString);

        }
        private void RefreshUserInfoDatabase()
        {
            var Classic_db = new SqliteDB();

            Classic_db.Delete<Responses.UserInformation>(Client.getInstance().cliFile.UserInformation);

            Client.getInstance().cliFile.UserInformation = new Responses.UserInformation();

            // WHERE 1=1 matches every row, so the whole Server table is emptied. Before that, the
            // stored user info row is deleted and the in-memory copy is replaced with a new empty
            // object.
            Classic_db.ExecuteNonQuery("DELETE FROM [Server] WHERE 1=1");
        }


        #endregion private

        #region PropertyBind

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            CollectionChanged?.Invoke(this, changeAction);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
