using System;
using System.IO;
using GarmeNix.Responses;
using GarmeNix.Views;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class WebPageTests
    {
        readonly string data = Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName());

        Phone Start(Func<Xamarin.Forms.Page> page)
        {
            var phone = Phone.Start(() => new App(), new StringWriter(), data);
            phone.Ui.Invoke(() => phone.App.MainPage = page());
            return phone;
        }

        [Fact]
        public void ChartMessagesChangeTheShownSymbol()
        {
            WebChartPage page = null;
            var phone = Start(() => page = new WebChartPage(new MWSymbol { Name = "EURUSD" }));
            var chart = (HybridWebView)page.FindByName("chart_web");
            phone.Ui.Invoke(() => chart.InvokeAction("{\"action\":\"changeSymbol\",\"symbol\":{\"Name\":\"GBPUSD\"}}"));
            Assert.Equal("GBPUSD", App.PortfolioViewModel.SelectedSymbol);
            Assert.Equal("GBPUSD", App.PortfolioViewModel.CurrentSymbol.Symbol);
        }
    }
}
