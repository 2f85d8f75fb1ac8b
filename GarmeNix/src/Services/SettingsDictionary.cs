/*
 * Keeps three on/off switches in the phone's preferences under their property names, each false
 * until set, and holds one string dictionary in memory only.
 */
using Xamarin.Essentials;

namespace GarmeNix.Services
{
    /// <summary>
    /// The settings the settings screen changes, kept in the phone's preferences.
    /// </summary>
    public static class SettingsDictionary
    {
        public static bool chartTradingEnabled
        {
            get => Preferences.Get(nameof(chartTradingEnabled), false);
            set => Preferences.Set(nameof(chartTradingEnabled), value);
        }

        public static bool rTLLanguageEnabled
        {
            get => Preferences.Get(nameof(rTLLanguageEnabled), false);
            set => Preferences.Set(nameof(rTLLanguageEnabled), value);
        }

        public static bool isRTL
        {
            get => Preferences.Get(nameof(isRTL), false);
            set => Preferences.Set(nameof(isRTL), value);
        }

        /// <summary>
        /// It is not stored in preferences, so it stays null until assigned and is gone once the
        /// app stops.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> MenuDictionary { get; set; }
    }
}
