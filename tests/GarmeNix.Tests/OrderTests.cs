/*
 * Places orders through the order page and through one-click trading, then checks the server's
 * State for the result. Still starts a TCP host whose price ticks never fire, so GBPUSD stays at
 * 12641/12644 and exact prices can be asserted. It then logs in through AccountTests.LoggedIn with
 * that host. OrderPage reaches the GBPUSD order page, and Told polls for the order alert, because
 * placed orders are answered asynchronously.
 */
using System.IO;
using System.Linq;
using System.Threading;
using DealingServer;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class OrderTests
    {
        /// <summary>The app logged in as sara on a server whose prices hold still.</summary>
        internal static Phone Still(State state, TextWriter output = null)
        {
            // A tick period of Timeout.Infinite keeps prices from moving after login.
            var tcp = new TcpHost(new Dealer(state)) { TickMilliseconds = Timeout.Infinite };
            tcp.Start(0);
            return AccountTests.LoggedIn(state, tcp, output);
        }

        /// <summary>The order page of GBPUSD, from its quote row's Buy in advanced mode.</summary>
        static string OrderPage(Phone phone)
        {
            phone.Tap("Advanced");
            // Searching "gb" leaves only GBPUSD, so the single Buy tapped belongs to that row.
            phone.Type("Search", "gb");
            phone.Tap("Buy");
            // Buy offers a choice, and answering Review & Confirm leads to the order page instead
            // of trading at once.
            return phone.Answer("Review & Confirm");
        }

        static string Told(Phone phone)
        {
            var screen = phone.Wait(0.25);
            // The screen is polled up to 20 times at 0.25 s, about 5 s, for the alert titled
            // Order. The last screen is returned even if the alert never came.
            for (var i = 0; i < 20 && !screen.Contains("ALERT \"Order\""); i++)
                screen = phone.Wait(0.25);
            return screen;
        }

        [Fact]
        public void OrderPageQuotesTheRowsSymbolAndItsMarketBuyOpensAPositionOnTheServer()
        {
            var state = State.Load();
            var phone = Still(state);
            phone.Tap("Menu");
            phone.Tap("Quote");
            var screen = OrderPage(phone);
            // Prices show as whole numbers at GBPUSD's 4 digits, so 12641 is a bid of 1.2641.
            Assert.Contains("button: Sell 12641", screen);
            // Buying puts GBPUSD's default stop loss 25 pips below the ask.
            Assert.Contains("[Stop loss]: \"12619\"", phone.Tap("Buy 12644"));
            phone.Type("txtAmount", "2");
            phone.Tap("Place Order");
            // The alert names the new ticket 7004 with its symbol, the amount and the ask 1.2644
            // as open price.
            Assert.Contains("#7004 GBPUSD 2 @ 1.2644", Told(phone));
            var position = state.Positions.Last();
            // The stored position keeps symbol id 2, side 1 for the buy, the typed amount 2 and
            // the ask as its open price.
            Assert.Equal((2L, 1, 2m, 1.2644m), (position.SymbolId, position.BuySell, position.Amount, position.OpenPrice));
        }

        [Fact]
        public void BuyLimitFromTheOrderPageIsKeptAsThePendingOrderAtItsPrice()
        {
            var state = State.Load();
            var phone = Still(state);
            OrderPage(phone);
            phone.Tap("Buy Limit");
            phone.Type("txtAmount", "3");
            // Prices are typed as whole numbers: at 4 digits 12500 becomes 1.25 and 12400 becomes
            // 1.24, as the stored order shows.
            phone.Type("txtAtPrice", "12500");
            phone.Type("txtSL", "12400");
            phone.Tap("Place Order");
            Told(phone);
            var order = state.Orders.Last();
            // The pending order is stored with order type 0 for the Buy Limit chosen.
            Assert.Equal((2L, 0, 3m, 1.25m, 1.24m), (order.SymbolId, order.OrderType, order.Amount, order.OpenPrice, order.StopLoss));
        }

        [Fact]
        public void WithOneClickOnBuyOpensThePositionWithoutTheOrderPage()
        {
            var state = State.Load();
            // This test uses the ticking server, since it checks only the symbol and amount, not a
            // price.
            var phone = AccountTests.LoggedIn(state);
            phone.Tap("Menu");
            phone.Tap("OneClick Settings");
            // With the settings switch on, Buy on a quote row trades without opening the order
            // page.
            phone.Toggle("oneClickTradingSwitch");
            phone.Tap("Menu");
            phone.Tap("Quote");
            phone.Type("Search", "gb");
            phone.Tap("Buy");
            Assert.DoesNotContain("AddTradePage", phone.Answer("Review & Confirm"));
            // The loop waits until State holds at least four positions, which the test takes as
            // the one-click buy arriving, for about 5 s at most.
            for (var i = 0; i < 20 && state.Positions.Count < 4; i++)
                phone.Wait(0.25);
            Assert.Equal((2L, 1m), (state.Positions.Last().SymbolId, state.Positions.Last().Amount));
            // Switched off on the quotes, then on again on the next quotes (the settings' switch is still on),
            // one-click buys the default amount, not the placeholder shown while off.
            var quotes = (QuoteViewModel)((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last().BindingContext;
            // The quotes page's own one-click switch command runs on the UI thread to turn
            // one-click off there.
            phone.Ui.Invoke(() => quotes.SwitchOneClickMWCommand.Execute(null));
            phone.Tap("Menu");
            phone.Tap("Quote");
            phone.Type("Search", "gb");
            phone.Tap("Buy");
            phone.Answer("Review & Confirm");
            for (var i = 0; i < 20 && state.Positions.Count < 5; i++)
                phone.Wait(0.25);
            // A fifth position with amount 1 shows the default amount was bought.
            Assert.Equal((5, 1m), (state.Positions.Count, state.Positions.Last().Amount));
        }
    }
}
