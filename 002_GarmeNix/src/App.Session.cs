using Xamarin.Forms;

namespace GarmeNix
{
    public partial class App
    {
        public static string AppVersion => Xamarin.Essentials.AppInfo.VersionString;

        /// <summary>
        /// The equity of the account in use, filled once the account summary arrives.
        /// </summary>
        public static AccountEquity AccountEquity { get; set; }

        /// <summary>
        /// The chosen theme is kept in preferences so the next start knows it.
        /// </summary>
        private void SaveTheme(OSAppTheme theme)
        {
            VFXClientSession.SavePreferences("AppTheme", theme.ToString());
        }

        private void ConnectSocketServices()
        {
        }
    }

    public class AccountEquity
    {
        public string Margins { get; set; }
    }
}
