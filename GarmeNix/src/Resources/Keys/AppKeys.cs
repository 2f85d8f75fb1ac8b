/*
 * Named string keys for trading and app settings. Each constant's text equals its own identifier,
 * so AppKeys.Username is "Username". Because these are const, the text is compiled into every
 * caller, and a changed value takes effect only after callers are rebuilt.
 */
namespace GarmeNix.Resources.Keys
{
    public static class AppKeys
    {
        #region Trading Parameters

        /// <summary>
        /// Every value in this class is distinct, so no two keys share the same text.
        /// </summary>
        public const string IsOneClickTradingEnabled = "IsOneClickTradingEnabled";

        public const string OneClickTradingAmount = "OneClickTradingAmount";

        public const string IsAdvancedModeEnabled = "IsAdvancedModeEnabled";

        public const string IsGroupingListEnabled = "IsGroupingListEnabled";

        public const string IsChartTradingEnabled = "IsChartTradingEnabled";
        public const string ChartSymbol = "ChartSymbol";
        public const string ChartSymbolName = "ChartSymbolName";

        public const string LoggedInBefore = "LoggedInBefore";
        public const string AutoLogin = "AutoLogin";
        public const string Username = "Username";
        public const string Password = "Password";
        public const string AccountID = "AccountID";
        public const string SelectedServer = "SelectedServer";
        public const string CartPositionID = "CartPositionID";
        public const string FirstTimeOneClickTradingDisclaimer = "FirstTimeOneClickTradingDisclaimer";
        #endregion

        #region App Parameters

        public const string AppThemeMode = "AppThemeMode";
        public const string IsFingerprintEnabled = "IsFingerprintEnabled";
        public const string IsAlwaysOnDisplayEnabled = "IsAlwaysOnDisplayEnabled";
        public const string DownloadServersTime = "DownloadServersTime";

        

        public const string IsAppFirstTimeEnabledFingerprint = "IsAppFirstTimeEnabledFingerprint";

        public const string SelectedLanguage = "SelectedLanguage";
        #endregion


    }
}
