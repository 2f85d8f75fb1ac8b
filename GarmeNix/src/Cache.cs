using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix
{
    /// <summary>
    /// What the app holds of the server's data while logged in, which the handlers of the server's
    /// messages keep up to date: the symbols and their quotes, the open and closed positions and
    /// their history rows, the accounts
    /// and the delivery requests.
    /// </summary>
    public static class Cache
    {
        public static List<MWSymbol> Symbols { get; set; } = new List<MWSymbol>();
        public static List<OpenPosition> Positions { get; set; } = new List<OpenPosition>();
        public static List<PendingOrder> Orders { get; set; } = new List<PendingOrder>();
        public static List<OpenPosition> ClosedPositions { get; set; } = new List<OpenPosition>();
        public static List<AccountHistory> AccountHistory { get; set; } = new List<AccountHistory>();
        public static List<Account> Accounts { get; set; } = new List<Account>();

        /// <summary>The accounts whose details the server said changed, in the order it said so.</summary>
        public static List<Account> UpdatedAccountsInfo { get; } = new List<Account>();
        public static List<DeliveryItem> DeliveryItems { get; set; } = new List<DeliveryItem>();

        /// <summary>Whether the positions page is open, to be told when a pending order goes.</summary>
        public static bool CurrentPositiomPageOpen { get; set; }
    }
}
