/*
 * Gives OK, Cancel and Logout from the app's resources, and a fixed English logout-failure text.
 */
using GarmeNix.MyResources;

namespace GarmeNix
{
    public static partial class Strings
    {
        public static string ok => AppResources.OK;
        public static string cancel => AppResources.Cancel;
        public static string logout => AppResources.Logout;
        public static string logoutunsuccessful => "Logout unsuccessful.";
    }
}
