using GarmeNix;

namespace VertexAPI.Connector
{
    /// <summary>
    /// What the connector keeps of the session for the analytics screens.
    /// </summary>
    public static class CacheStore
    {
        /// <summary>
        /// Set when the user's history spans several clients (a manager's view), so it can be split by client.
        /// </summary>
        public static bool HasBeenTrumped { get; set; }

        /// <summary>
        /// The account the server selected at login.
        /// </summary>
        public static CachedAccount SelectedAccount => new CachedAccount { ID = App.TcpClient.LoginResponse?.SelectedAccount ?? 0 };

        /// <summary>
        /// The ids of the ways analytics splits a history.
        /// </summary>
        public static class AnalyticsFilterType
        {
            public static readonly string ByClient = "ByClient";
            public static readonly string BySector = "BySector";
            public static readonly string BySymbol = "BySymbol";
        }
    }

    public class CachedAccount
    {
        public long ID { get; set; }
    }
}
