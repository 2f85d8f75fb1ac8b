/*
 * Checks the home screen's quote list: search filtering, favourites and their customisation, the
 * lot values in advanced rows, opening a row's details and chart, and that an empty symbol list is
 * not requested again and again. Tests log in through AccountTests.LoggedIn, or through
 * OrderTests.Still when they need fixed prices.
 */
using System.IO;
using DealingServer;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class QuoteTests
    {
        [Fact]
        public void HomeScreenShowsTheServersQuotesAndTheSearchKeepsTheMatchingOnes()
        {
            var phone = AccountTests.LoggedIn();
            // One second lets the first quotes arrive before the list is read.
            var screen = phone.Wait(1);
            Assert.Contains("EURUSD", screen);
            Assert.Contains("GBPUSD", screen);
            screen = phone.Type("Search", "gb");
            Assert.Contains("GBPUSD", screen);
            Assert.DoesNotContain("EURUSD", screen);
        }

        [Fact]
        public void FavouritesListTheStarredSymbolAndCustomizeDropsTheUntickedOne()
        {
            var phone = AccountTests.LoggedIn();
            // Starring the first row's empty star favours EURUSD, and header item 8 then lists
            // only that symbol.
            phone.Tap("star_empty.png");
            var screen = phone.Pick("headerCollectionView", 8);
            Assert.Contains("EURUSD", screen);
            Assert.DoesNotContain("GBPUSD", screen);
            phone.Pick("headerCollectionView", 1);
            phone.Pick("headerCollectionView", 9);
            // In the customise list opened from header item 9, unticking USDJPY drops it from the
            // list that Save keeps.
            phone.Toggle("USDJPY");
            screen = phone.Tap("Save");
            Assert.Contains("EURUSD", screen);
            Assert.DoesNotContain("USDJPY", screen);
            // Tapping the filled star takes EURUSD out of the favourites, and its empty star shows
            // again.
            Assert.Contains("[star_empty.png] | EURUSD", phone.Tap("star_filled.png"));
        }

        [Fact]
        public void AServerWithNoSymbolsIsNotAskedForThemOverAndOver()
        {
            var state = State.Load();
            // With no symbols, positions or orders, the server has nothing to return for price
            // requests.
            state.Symbols.Clear();
            state.Positions.Clear();
            state.Orders.Clear();
            var log = new StringWriter();
            var console = System.Console.Out;
            // Console output is process-wide, so the capture is undone in finally even when an
            // assertion fails.
            System.Console.SetOut(log);
            try
            {
                var phone = OrderTests.Still(state);
                phone.Wait(1);
                // Splitting on the request name gives one more part than its count, so equal
                // counts a second apart mean no further requests.
                var asked = log.ToString().Split("GetSymbolPrice").Length;
                phone.Wait(1);
                Assert.Equal(asked, log.ToString().Split("GetSymbolPrice").Length);
            }
            finally { System.Console.SetOut(console); }
        }

        [Fact]
        public void AdvancedRowsShowWhatTheLotsChosenSellAndBuyFor()
        {
            var phone = OrderTests.Still(State.Load());
            phone.Tap("Advanced");
            // Tapping lot 10 multiplies each price: 1.2641 x 10 = 12.641 and 1.2644 x 10 = 12.644,
            // both shown as 12.64.
            Assert.Contains("GBPUSD | 1.2641 | 1.2644 | 12.64 | 12.64 | [Sell] | [Buy]", phone.Tap("10"));
        }

        [Fact]
        public void ARowOpensItsSymbolsDetailsAndItsChartIsToldTheSymbol()
        {
            var output = new StringWriter();
            var phone = OrderTests.Still(State.Load(), output);
            phone.Type("Search", "gb");
            Assert.Contains("== SymbolsDetailsPage", phone.Tap("GBPUSD"));
            phone.Back();
            Assert.Contains("== WebChartPage", phone.Tap("Chart"));
            phone.Wait(1);
            // The chart's script call, logged to the output, must carry a symbol list whose JSON
            // names GBPUSD. The quotes are escaped because they sit inside a string argument.
            Assert.Matches(@"script: ChangeSymbolList\('\[.*\\""Name\\"":\\""GBPUSD\\""", output.ToString());
        }
    }
}
