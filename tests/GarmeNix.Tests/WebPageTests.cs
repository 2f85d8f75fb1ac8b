using System.Linq;
using GarmeNix.Views;
using Xamarin.Forms;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class WebPageTests
    {
        [Fact]
        public void ChartMessagesChangeTheShownSymbol()
        {
            var phone = AccountTests.LoggedIn();
            phone.Tap("Chart");
            var page = Assert.IsType<WebChartPage>(((FlyoutPage)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
            var chart = (HybridWebView)page.FindByName("chart_web");
            phone.Ui.Invoke(() => chart.InvokeAction("{\"action\":\"changeSymbol\",\"symbol\":{\"Name\":\"GBPUSD\"}}"));
            Assert.Equal("GBPUSD", App.PortfolioViewModel.SelectedSymbol);
            Assert.Equal("GBPUSD", App.PortfolioViewModel.CurrentSymbol.Symbol);
        }
    }
}
