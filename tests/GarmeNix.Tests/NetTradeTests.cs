/*
 * Drives the phone's Net Positions tab against a logged-in account with still prices, reusing
 * TradeTests.OnTrades for the setup. One test reads the netted rows and closes one, then checks
 * which tickets remain on the server. The other switches away from the tab and back before opening
 * a row's info page.
 */
using System.Linq;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class NetTradeTests
    {
        [Fact]
        public void NetPositionsListOneRowPerSymbolAndSidePricedAtTheQuoteAndClosingOneClosesItsPositions()
        {
            var (phone, state, _) = TradeTests.OnTrades();
            var screen = phone.Tap("Net Positions");
            // A long closes at the bid, a short at the ask (EURUSD 1.0850/1.0852, XAUUSD 2031.40/2031.90).
            Assert.Contains("1. EURUSD | 1000 | 1.00", screen);
            Assert.Contains("2. XAUUSD | -10 | 31.00", screen);
            Assert.Contains("3. EURUSD | -1000 | 0.80", screen);
            phone.Pick("netTradesList", 1);
            phone.Tap("Close positions");
            Assert.DoesNotContain("EURUSD | 1000", phone.Wait(1));
            // Row 1 is the long EURUSD, ticket 7001, so closing it leaves the XAUUSD ticket 7002
            // and the short EURUSD ticket 7003.
            Assert.Equal(new long[] { 7002, 7003 }, state.Positions.Where(p => p.AccountId == 50011).Select(p => p.Ticket));
        }

        [Fact]
        public void APositionRowOpensOneInfoPageAfterTheTabIsShownAgain()
        {
            var (phone, _, _) = TradeTests.OnTrades();
            phone.Tap("Net Positions");
            phone.Tap("Trades");
            phone.Tap("Net Positions");
            phone.Pick("swipeListView", 1);
            // Assert.Single fails on two pages as well as on none, so a row tap that opened one
            // page for each showing of the tab would be caught.
            Assert.Single(phone.Ui.Invoke(() => phone.App.MainPage.Navigation.ModalStack));
        }
    }
}
