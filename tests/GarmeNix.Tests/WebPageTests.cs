using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class WebPageTests
    {
        [Fact]
        public void ChartMessagesChangeTheShownSymbolAndItDrawsNewOrdersOnlyWhileShown()
        {
            var phone = AccountTests.LoggedIn();
            phone.Tap("Chart");
            var page = Assert.IsType<WebChartPage>(((FlyoutPage)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
            var chart = (HybridWebView)page.FindByName("chart_web");
            phone.Ui.Invoke(() => chart.InvokeAction("{\"action\":\"changeSymbol\",\"symbol\":{\"Name\":\"GBPUSD\"}}"));
            Assert.Equal("GBPUSD", App.PortfolioViewModel.SelectedSymbol);
            Assert.Equal("GBPUSD", App.PortfolioViewModel.CurrentSymbol.Symbol);
            var labels = new List<string>();
            ((IWebViewController)chart).EvaluateJavaScriptRequested += s => { if (s.StartsWith("CreateOrderLabel('9--")) labels.Add(s); return Task.FromResult<string>(null); };
            var order = new PendingOrder { Id = 9 };
            void NewOrder() => phone.Ui.Invoke(() => { App.PortfolioViewModel.AllPendingOrders.Add(order); App.PortfolioViewModel.AllPendingOrders.Remove(order); });
            phone.Wait(1);
            phone.Ui.Invoke(() => page.Navigation.PushAsync(new ContentPage()));
            phone.Back();
            NewOrder();
            Assert.Single(labels);
            phone.Back();
            NewOrder();
            Assert.Single(labels);
        }
    }
}
