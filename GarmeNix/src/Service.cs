using System;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// What the view models share: messages to the user, the device's identity, the network state,
    /// the logged-in user and the way to the home page.
    /// </summary>
    public partial class Service
    {
        static readonly Service instance = new Service();

        public static Service Instance() => instance;

        public static string ApplicationVersion => AppInfo.VersionString;

        /// <summary>
        /// Made once on this phone and kept in preferences.
        /// </summary>
        public static string DeviceID
        {
            get
            {
                var id = VFXClientSession.ReadPreferences("DeviceID");
                if (string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString("N");
                    VFXClientSession.SavePreferences("DeviceID", id);
                }
                return id;
            }
        }

        /// <summary>
        /// The user ID the server's login reply gave the user now logged in.
        /// </summary>
        public static string HydraUserID
        {
            get => VFXClientSession.LogedInUser;
            set => VFXClientSession.LogedInUser = value;
        }

        public static void ShowToast(string message) => UserDialogs.Instance.Toast(new ToastConfig(message));

        public static bool IsInternetConnected() => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// The flyout page, made with the home page as its detail, becomes the main page.
        /// </summary>
        public static void LoginToHomePage(Page homePage)
        {
            Device.BeginInvokeOnMainThread(() =>
                Application.Current.MainPage = new FlyoutPage1(homePage));
        }

        public void Log(string message) => App.SaveInJournal(message);
    }
}
