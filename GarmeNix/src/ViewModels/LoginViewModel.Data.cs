using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.Views;

namespace GarmeNix.ViewModels
{
    public partial class LoginViewModel
    {
        List<Server> allServers;

        CreateDemoPage pagereference;

        /// <summary>
        /// The servers the app ships, read once.
        /// </summary>
        public List<Server> AllServers => allServers ?? (allServers = new ServerService().GetListOfServers());

        /// <summary>
        /// The user and password of the last login that succeeded.
        /// </summary>
        public string Username { get; private set; }

        public string Password { get; private set; }

        public string UserName => Username;

        public bool IsLogout { get; set; }

        /// <summary>
        /// The view model of the page this one opened last.
        /// </summary>
        public object BindingContext { get; private set; }

        /// <summary>
        /// The saved users of the chosen server that are not deleted.
        /// </summary>
        void LoadData()
        {
            var saved = DatabaseConfiguration.GetUsers().Where(user => user.IsDeleted != Constants.RecordDeleted && (SelectedServer == null || user.IP == SelectedServer.IP));
            ServerUsersInfoList = new ObservableCollection<UserInfo>(saved);
            OnPropertyChanged(nameof(ServerUsersInfoList));
        }

        void ClearLoginForm()
        {
            UsernameString = null;
            PasswordString = null;
            OnPropertyChanged(nameof(UsernameString));
            OnPropertyChanged(nameof(PasswordString));
        }

        /// <summary>
        /// A saved user fills the form.
        /// </summary>
        void FavoriteClicked(UserInfo userinfo)
        {
            if (userinfo == null)
                return;
            UserInfo = userinfo;
            UsernameString = userinfo.UserName;
            PasswordString = userinfo.Password;
            OnPropertyChanged(nameof(UsernameString));
            OnPropertyChanged(nameof(PasswordString));
        }
    }
}
