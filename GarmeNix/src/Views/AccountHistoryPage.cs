/*
 * Gives views the account history list held in Cache.AccountHistory.
 */
using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix.Views
{
    public static class AccountHistoryPage
    {
        public static List<AccountHistory> History => Cache.AccountHistory;
    }
}
