using System.Collections.Generic;
using System.IO;
using System.Threading;
using DealingServer;
using GarmeNix.Responses;
using GarmeNix.Views;
using GarmeNix.Views.AddTradesPage;
using Handset;
using Xamarin.Forms;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class OrderTests
    {
        /// <summary>The app logged in as sara on a server whose prices hold still.</summary>
        internal static Phone Still(State state, TextWriter output = null)
        {
            var tcp = new TcpHost(new Dealer(state)) { TickMilliseconds = Timeout.Infinite };
            tcp.Start(0);
            return AccountTests.LoggedIn(state, tcp, output);
        }

        [Fact]
        public void OrderPageQuotesTheSymbolOfTheCurrentGroupAndBuyingSetsItsDefaultStopLoss()
        {
            var phone = Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));
            var eurusd = new MWSymbol { Name = "EURUSD", Bid = 1.085m, Ask = 1.0852m, PipLocation = 4, SLInPips = 20 };
            App.DMTRepository.CurrentGroup = new[] { new MWSymbol { Name = "GBPUSD", Bid = 1.2641m, Ask = 1.2644m }, eurusd };
            phone.Ui.Invoke(() => phone.App.MainPage = new AddTradePage(new MWSymbol { Name = "EURUSD" }));
            var screen = phone.Show();
            Assert.Contains("Sell 1.085", screen);
            Assert.Contains("Buy 1.0852", screen);
            // Buying puts the default stop loss 20 pips below the ask.
            Assert.Contains("1.0832", phone.Tap("Buy 1.0852"));
        }

        [Fact]
        public void PartialCloseStartsAtTheOpenQuantityAndKeepsBelowIt()
        {
            var phone = Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));
            phone.Ui.Invoke(() => phone.App.MainPage = new PartialClosePage(new OpenPosition { Amount = 10000 }));
            Assert.Contains("10000", phone.Show());
            var screen = phone.Type("txtAmount", "25000");
            Assert.Contains("10000", screen);
            Assert.DoesNotContain("25000", screen);
        }

        [Fact]
        public void CloseByHedgeOffersOnlyTheOpposingPositionsOfTheSymbol()
        {
            var phone = Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));
            var buy = new OpenPosition { Id = 11, SymbolId = 1, BuySell = 1, SymbolName = "EURUSD", Amount = 10000 };
            Cache.Positions = new List<OpenPosition> { buy,
                new OpenPosition { Id = 12, SymbolId = 1, BuySell = 0, SymbolName = "EURUSD", Amount = 4000 },
                new OpenPosition { Id = 13, SymbolId = 1, BuySell = 1, SymbolName = "EURUSD", Amount = 3000 },
                new OpenPosition { Id = 14, SymbolId = 2, BuySell = 0, SymbolName = "GBPUSD", Amount = 5000 } };
            phone.Ui.Invoke(() => phone.App.MainPage = new CloseByHedgePage(buy));
            var screen = phone.Show();
            Cache.Positions = new List<OpenPosition>();
            Assert.Matches(@"EURUSD \S+ \(Sell\) +12\b", screen);
            Assert.DoesNotMatch(@" +1[134]\b", screen);
            // The one opposing position is picked, so the close can be sent.
            Assert.True(phone.Ui.Invoke(() => ((Button)((CloseByHedgePage)phone.App.MainPage).FindByName("btnUpdate")).IsEnabled));
        }
    }
}
