/*
 * Drives the phone's Trades tab against an in-process dealing server and checks each action both
 * on screen and in the server's State: listing positions, cancelling pending orders, closing all,
 * partial close, stop loss and close by hedge. OnTrades builds the setup that NetTradeTests also
 * uses, and it returns the dealer so a test can fire a price tick itself. The balance checks
 * assume a starting balance of 10000, with the profit of every closed trade in State.History added
 * to it.
 */
using System.Linq;
using DealingServer;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    /// <summary>
    /// Tests in the "Phone" collection run one at a time rather than in parallel under xUnit, since
    /// they share static state such as App.
    /// </summary>
    [Collection("Phone")]
    public class TradeTests
    {
        /// <summary>Logged in as sara on a server whose prices stay still (ticks only when the test calls them), on the Trades tab.</summary>
        internal static (Phone, State, Dealer) OnTrades()
        {
            var state = State.Load();
            var dealer = new Dealer(state);
            // A tick interval of int.MaxValue milliseconds keeps the timed tick from firing during
            // a test, so quotes move only when Dealer.Tick is called.
            var tcp = new TcpHost(dealer) { TickMilliseconds = int.MaxValue };
            tcp.Start(0);
            var phone = AccountTests.LoggedIn(state, tcp);
            phone.Wait(1);
            phone.Tap("Trades");
            return (phone, state, dealer);
        }

        /// <summary>
        /// Reads the first account of the first client, whose balance each close is checked
        /// against.
        /// </summary>
        static decimal Balance(State state) => state.Clients[0].Accounts[0].Balance;

        [Fact]
        public void AfterLoginTheTradesTabListsTheAccountsOpenPositions()
        {
            var phone = AccountTests.LoggedIn();
            phone.Wait(1);
            var screen = phone.Tap("Trades");
            Assert.Contains("1. EURUSD 1000 @", screen);
            Assert.Contains("2. XAUUSD 10 @", screen);
        }

        [Fact]
        public void PendingOrdersListTheServersOrderAndCancellingRemovesIt()
        {
            var (phone, state, _) = OnTrades();
            Assert.Contains("1. GBPUSD  BuyLimit @ 5,000 1.25", phone.Tap("Pending Orders"));
            phone.Tap("Cancel Orders");
            Assert.DoesNotContain("GBPUSD", phone.Wait(1));
            Assert.Empty(state.Orders);
        }

        [Fact]
        public void SelectAllAndCloseEmptiesTheListBooksTheProfitAndShowsTheHistory()
        {
            var (phone, state, _) = OnTrades();
            phone.Tap("Select All");
            phone.Tap("Close Selected");
            phone.Answer("All");
            Assert.DoesNotContain("EURUSD", phone.Wait(1));
            Assert.DoesNotContain(state.Positions, p => p.AccountId == 50011);
            // Each closed position's profit is added to the starting 10000. The XAUUSD profit is
            // 31, the same as the value shown in Net Positions.
            Assert.Equal(10000 + state.History.Sum(t => t.Profit), Balance(state));
            Assert.Contains("XAUUSD | 31", phone.Tap("Trade History"));
        }

        [Fact]
        public void PartialCloseOfPartOfAPositionLeavesTheRestOpen()
        {
            var (phone, state, _) = OnTrades();
            phone.Pick("openPositionsCollectionView", 1);
            phone.Answer("Partial close");
            phone.Type("txtAmount", "400");
            phone.Tap("Close");
            phone.Answer("Yes");
            phone.Wait(1);
            // Ticket 7001 is the EURUSD 1000 position in row 1, so closing 400 leaves 1000 - 400 =
            // 600.
            Assert.Equal(600, state.Positions.Single(p => p.Ticket == 7001).Amount);
            Assert.Contains("1. EURUSD 600 @", phone.Back());
        }

        [Fact]
        public void StopLossIsKeptAndShownAndClosesThePositionWhenThePriceReachesIt()
        {
            var (phone, state, dealer) = OnTrades();
            phone.Pick("openPositionsCollectionView", 1);
            phone.Answer("Manage");
            phone.Type("txtSL", "1.09");
            phone.Tap("Modify");
            phone.Wait(1);
            Assert.Equal(1.09m, state.Positions.Single(p => p.Ticket == 7001).StopLoss);
            phone.Back();
            phone.Pick("openPositionsCollectionView", 1);
            // Reopening Manage shows the stop loss read back from the position, not only the value
            // that was typed.
            Assert.Contains("txtSL [Stop loss]: \"1.09\"", phone.Answer("Manage"));
            // The bid (about 1.085) is below the buy's stop loss: the next tick closes it there.
            dealer.Tick();
            Assert.DoesNotContain(state.Positions, p => p.Ticket == 7001);
            Assert.Equal(10000 + state.History.Single(t => t.Ticket == 7001).Profit, Balance(state));
        }

        [Fact]
        public void CloseByHedgeOffersOnlyTheOpposingPositionOfTheSymbolAndClosesBoth()
        {
            var (phone, state, _) = OnTrades();
            phone.Pick("openPositionsCollectionView", 1);
            var screen = phone.Answer("Close by hedge");
            // Only ticket 7003, the EURUSD sell opposing the picked buy, is offered; neither 7001
            // itself nor 7002 on XAUUSD appears.
            Assert.Matches(@"1\. EURUSD 1000 \(Sell\) +7003\b", screen);
            Assert.DoesNotMatch(@" +700[12]\b", screen);
            phone.Tap("btnUpdate");
            phone.Wait(1);
            // Closing by hedge removes both 7001 and 7003, which leaves only 7002.
            Assert.Equal(new long[] { 7002 }, state.Positions.Where(p => p.AccountId == 50011).Select(p => p.Ticket));
            Assert.Equal(10000 + state.History.Sum(t => t.Profit), Balance(state));
        }
    }
}
