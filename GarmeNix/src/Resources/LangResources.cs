using GarmeNix.Helpers;

namespace GarmeNix.Resources
{
    /// <summary>
    /// The app's strings that the trading screens show, looked up in its resources by name.
    /// </summary>
    public partial class LangResources
    {
        static string Get(string name) => LocalizationHelper.MyResMgr.GetString(name) ?? name;

        public static string CTMOpen => Get(nameof(CTMOpen));
        public static string CTMClosed => Get(nameof(CTMClosed));
        public static string CTMVolume => Get(nameof(CTMVolume));
        public static string Alert => Get(nameof(Alert));
        public static string OK => Get(nameof(OK));
        public static string Cancel => Get(nameof(Cancel));
        public static string msgSquare => Get(nameof(msgSquare));
        public static string msgHedge => Get(nameof(msgHedge));
    }
}
