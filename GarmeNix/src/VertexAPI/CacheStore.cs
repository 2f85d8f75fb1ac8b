using System.Collections.Generic;
using System.Linq;
using GarmeNix;
using GarmeNix.Responses;

namespace VertexAPI.Connector
{
    /// <summary>
    /// What the connector keeps of the session for the analytics and account-tree screens.
    /// </summary>
    public static class CacheStore
    {
        /// <summary>
        /// Set when the user's history spans several clients (a manager's view), so it can be split by client.
        /// </summary>
        public static bool HasBeenTrumped { get; set; }

        static Account selectedAccount;

        /// <summary>
        /// The account the tree last picked, else the one the server selected at login.
        /// </summary>
        public static Account SelectedAccount
        {
            get => selectedAccount ?? new Account { ID = App.TcpClient.LoginResponse?.SelectedAccount ?? 0 };
            set => selectedAccount = value;
        }

        /// <summary>Whether the tree shows only the accounts of the user's own group.</summary>
        public static bool IsMyAccountsOnly { get; set; }

        /// <summary>Whether the next tree load shows only the account in AccountFilter.</summary>
        public static bool IsAccountFilter { get; set; }
        public static Account AccountFilter { get; set; }

        /// <summary>The holders of the login's accounts: each client of the login's tree, once for each of its accounts.</summary>
        public static IEnumerable<AccountClient> AccountClients => Account.LoginClients.SelectMany(client => client.AccountHolders);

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
}
