using System.IO;
using DealingServer;
using GarmeNix.ViewModels;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class ServerMessagesTests
    {
        [Fact]
        public void PricesTheServerPushesMoveTheQuotesTheAppKeeps()
        {
            var state = State.Load();
            var tcp = new TcpHost(new Dealer(state)) { TickMilliseconds = 50 };
            tcp.Start(0);
            var phone = Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));
            var server = new Responses.Server { CompanyName = "Test", ip = "127.0.0.1", port = tcp.Port.ToString() };
            phone.Ui.Invoke(() => ((LoginViewModel)phone.App.MainPage.BindingContext).SelectedServer = server);
            phone.Type("Username", "sara");
            phone.Type("Password", "sara123");
            phone.Tap("Login");
            phone.Wait(0.5);
            tcp.Stop();
            phone.Wait(0.3);

            var euro = state.Symbols.Find(s => s.Name == "EURUSD");
            var quote = phone.Ui.Invoke(() => Responses.MWSymbol.Find("EURUSD"));
            Assert.Equal(euro.Bid * 10000, quote.Bid);
            Assert.Equal(euro.Ask * 10000, quote.Ask);
            Assert.Equal(euro.Bid.ToString("F4", System.Globalization.CultureInfo.InvariantCulture), quote.bidPriceVal);
            App.TcpClient.Disconnect();
        }
    }
}
