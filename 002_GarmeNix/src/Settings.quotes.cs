using Xamarin.Essentials;

namespace GarmeNix
{
    /// <summary>The watch list's settings, kept on the phone.</summary>
    public static partial class Settings
    {
        /// <summary>The last quotes and symbol groups the watch list merged, as JSON.</summary>
        public static string Quotes { get => Preferences.Get(nameof(Quotes), ""); set => Preferences.Set(nameof(Quotes), value); }
        public static string QuotesSymbolGroup { get => Preferences.Get(nameof(QuotesSymbolGroup), ""); set => Preferences.Set(nameof(QuotesSymbolGroup), value); }

        /// <summary>One-click trading: whether it is on ("true"), created ("1"/"0"), and its amount.</summary>
        public static string OneClickTrading { get => Preferences.Get(nameof(OneClickTrading), "false"); set => Preferences.Set(nameof(OneClickTrading), value); }
        public static string IsOneClickTradingCreate { get => Preferences.Get(nameof(IsOneClickTradingCreate), "0"); set => Preferences.Set(nameof(IsOneClickTradingCreate), value); }
        public static string OneClickTradingAmount { get => Preferences.Get(nameof(OneClickTradingAmount), "1"); set => Preferences.Set(nameof(OneClickTradingAmount), value); }

        public static bool IsGroupingListEnabled { get => Preferences.Get(nameof(IsGroupingListEnabled), false); set => Preferences.Set(nameof(IsGroupingListEnabled), value); }
        public static bool IsAdvanceTradingMode { get => Preferences.Get(nameof(IsAdvanceTradingMode), false); set => Preferences.Set(nameof(IsAdvanceTradingMode), value); }
        public static string CartID { get => Preferences.Get(nameof(CartID), ""); set => Preferences.Set(nameof(CartID), value); }

        /// <summary>Whether a push notification is opening a screen.</summary>
        public static bool FCMnavigation { get; set; }

        /// <summary>Whether the session has logged in.</summary>
        public static bool IsLoggedIn => App.TcpClient.LoginResponse != null;
    }
}
