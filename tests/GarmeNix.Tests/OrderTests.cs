using System.IO;
using GarmeNix.Responses;
using GarmeNix.Views.AddTradesPage;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class OrderTests
    {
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
    }
}
