/*
 * Checks the history tab, the statement report and the margin shown in the menu, against trades
 * the test adds to the server's State. LoggedInWithHistory adds one row closed now and one closed
 * ten days ago to account 50011, so period filters can be told apart by which symbol appears.
 */
using System;
using DealingServer;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class ReportTests
    {
        /// <summary>Logged in as sara, whose account the server holds a EURUSD row closed now and a XAUUSD row closed ten days ago for.</summary>
        static Phone LoggedInWithHistory()
        {
            var state = State.Load();
            state.History.Add(new Trade { Ticket = 7101, AccountId = 50011, SymbolId = 1, BuySell = 1, Amount = 1000, OpenPrice = 1.08m, CloseTime = DateTime.UtcNow, Profit = 5 });
            state.History.Add(new Trade { Ticket = 7102, AccountId = 50011, SymbolId = 4, BuySell = 2, Amount = 10, OpenPrice = 2040m, CloseTime = DateTime.UtcNow.AddDays(-10), Profit = 100 });
            return AccountTests.LoggedIn(state);
        }

        [Fact]
        public void HistoryTabListsTheRowsClosedInThePeriodChosen()
        {
            var phone = LoggedInWithHistory();
            phone.Tap("History");
            // One second lets the history load before a period is chosen.
            phone.Wait(1);
            // Last 24 hours keeps the row closed now and drops the one ten days old, while All
            // shows both.
            var day = phone.Tap("Last 24 hours");
            Assert.Contains("EURUSD | 5.00", day);
            Assert.DoesNotContain("XAUUSD", day);
            Assert.Contains("XAUUSD | 100.00", phone.Tap("All"));
        }

        [Fact]
        public void HistoryTabListsAHistoryLongerThanOneReceive()
        {
            var state = State.Load();
            // 200 rows carry profits 0 to 199, so "199.00" appears only if the last row added came
            // through the whole reply.
            for (int i = 0; i < 200; i++)
                state.History.Add(new Trade { Ticket = 8000 + i, AccountId = 50011, SymbolId = 1, BuySell = 1, Amount = 1000, OpenPrice = 1.08m, CloseTime = DateTime.UtcNow.AddDays(-2), Profit = i });
            var phone = AccountTests.LoggedIn(state);
            phone.Tap("History");
            phone.Wait(1);
            Assert.Contains("EURUSD | 199.00", phone.Tap("All"));
        }

        [Fact]
        public void StatementListsTheAccountsRowsOfTheFilteredPeriod()
        {
            var phone = LoggedInWithHistory();
            phone.Tap("Menu");
            phone.Tap("Reports");
            phone.Tap("Filter");
            // Filter and then Show with the default period is expected to include today's row but
            // not the one from ten days back.
            phone.Tap("Show");
            var screen = phone.Wait(1);
            Assert.Contains("EURUSD | 5", screen);
            Assert.DoesNotContain("XAUUSD", screen);
        }

        [Fact]
        public void MenuShowsTheMarginTheAccountsPositionsHold()
        {
            // Still keeps prices fixed so the margin is exact: 10.85 + 10.852 + 406.38 = 428.082,
            // shown as 428.08.
            var phone = OrderTests.Still(State.Load());
            phone.Wait(1);
            // EURUSD 1000 bought at the bid 1.0850 and 1000 sold at the ask 1.0852, x 0.01; 10 XAUUSD sold at 2031.90, x 0.02.
            Assert.Contains("Process | 428.08", phone.Tap("Menu"));
        }
    }
}
