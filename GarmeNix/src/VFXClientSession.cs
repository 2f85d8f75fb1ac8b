using Xamarin.Essentials;

namespace GarmeNix
{
    /// <summary>
    /// The session state App keeps between pages and the preferences it saves on the phone.
    /// </summary>
    public static class VFXClientSession
    {
        /// <summary>
        /// Set by a store build; crash and usage reporting start only then.
        /// </summary>
        public static bool IsProduction { get; set; }

        public static bool WaitingForTCPStreamingConnection { get; set; }

        public static bool WaitingForSRVStreamingConnection { get; set; }

        public static SessionEmailInfo VFXSessionEmailInfo { get; set; }

        public static string OrderItemViewInfo { get; set; }

        public static string LogedInUser { get; set; }

        public static bool SessionIsLogedIn() => !string.IsNullOrEmpty(LogedInUser);

        /// <summary>
        /// The account the server sent for the logged-in user; the flyout names its holder.
        /// </summary>
        public static Responses.Account SelectedAccount { get; set; }

        public static void SavePreferences(string key, string value) => Preferences.Set(key, value);

        /// <summary>
        /// A key never saved reads as null.
        /// </summary>
        public static string ReadPreferences(string key) => Preferences.Get(key, null);

        public static void RemovePreferences(string key) => Preferences.Remove(key);

        public static void ClearPreferences() => Preferences.Clear();
    }

    /// <summary>
    /// The mail details of the session, kept in preferences while the app sleeps.
    /// </summary>
    public class SessionEmailInfo
    {
    }
}
