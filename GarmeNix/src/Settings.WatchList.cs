using Xamarin.Essentials;

namespace GarmeNix
{
    /// <summary>The watch list's settings, kept on the phone.</summary>
    public static partial class Settings
    {
        /// <summary>The last quotes and symbol groups the watch list merged, as JSON.</summary>
        public static string Quotes { get => Preferences.Get(nameof(Quotes), ""); set => Preferences.Set(nameof(Quotes), value); }
        public static string QuotesSymbolGroup { get => Preferences.Get(nameof(QuotesSymbolGroup), ""); set => Preferences.Set(nameof(QuotesSymbolGroup), value); }

        /// <summary>One-click trading: whether the settings' switch has it on ("true"), created ("1"/"0"), and its amount.</summary>
        public static string OneClickTrading { get => Preferences.Get(nameof(OneClickTrading), false) ? "true" : "false"; set => Preferences.Set(nameof(OneClickTrading), value == "true"); }
        public static string IsOneClickTradingCreate { get => Preferences.Get(nameof(IsOneClickTradingCreate), "0"); set => Preferences.Set(nameof(IsOneClickTradingCreate), value); }
        public static string OneClickTradingAmount { get => Preferences.Get(nameof(OneClickTradingAmount), "1"); set => Preferences.Set(nameof(OneClickTradingAmount), value); }

        /// <summary>Grouping, as the settings' switch keeps it.</summary>
        public static bool IsGroupingListEnabled { get => Resources.Constants.AppConstants.GroupingEnabled; set => Preferences.Set(nameof(Resources.Constants.AppConstants.GroupingEnabled), value); }
        public static bool IsAdvanceTradingMode { get => Preferences.Get(nameof(IsAdvanceTradingMode), false); set => Preferences.Set(nameof(IsAdvanceTradingMode), value); }
        public static string CartID { get => Preferences.Get(nameof(CartID), ""); set => Preferences.Set(nameof(CartID), value); }

        /// <summary>Whether a push notification is opening a screen.</summary>
        public static bool FCMnavigation { get; set; }

        /// <summary>Whether the session has logged in.</summary>
        public static bool IsLoggedIn => App.TcpClient.LoginResponse != null;
    }
}
