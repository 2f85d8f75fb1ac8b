/*
 * Tests that drive a logged-in phone session through the chart page and check the results in the
 * shared portfolio view model, in alerts and in stored positions. JSON actions sent to the chart's
 * HybridWebView stand in for messages from the page script, and each one runs on the UI thread
 * through phone.Ui.Invoke. The Phone collection keeps these tests from running in parallel with
 * others in that collection, because App.PortfolioViewModel is static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DealingServer;
using GarmeNix.Bases;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.Views;
using GarmeNix.ViewsModels;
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
            // The main page is a FlyoutPage, and the chart page that was just opened is the last
            // page on its detail navigation stack.
            var page = Assert.IsType<WebChartPage>(((FlyoutPage)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
            var chart = (HybridWebView)page.FindByName("chart_web");
            phone.Ui.Invoke(() => chart.InvokeAction("{\"action\":\"changeSymbol\",\"symbol\":{\"Name\":\"GBPUSD\"}}"));
            Assert.Equal("GBPUSD", App.PortfolioViewModel.SelectedSymbol);
            Assert.Equal("GBPUSD", App.PortfolioViewModel.CurrentSymbol.Symbol);
            var labels = new List<string>();
            ((IWebViewController)chart).EvaluateJavaScriptRequested += s => { if (s.StartsWith("CreateOrderLabel('9--")) labels.Add(s); return Task.FromResult<string>(null); };
            var order = new PendingOrder { Id = 9 };
            // Adding the order raises the change that draws its label. Removing it again leaves
            // the shared collection as it was, so the next call raises a new addition.
            void NewOrder() => phone.Ui.Invoke(() => { App.PortfolioViewModel.AllPendingOrders.Add(order); App.PortfolioViewModel.AllPendingOrders.Remove(order); });
            phone.Wait(1);
            // Pushing a page and going back makes the chart page appear again before the first
            // order.
            phone.Ui.Invoke(() => page.Navigation.PushAsync(new ContentPage()));
            phone.Back();
            NewOrder();
            Assert.Single(labels);
            // This back leaves the chart page, so the second order must not add a label.
            phone.Back();
            NewOrder();
            Assert.Single(labels);
        }

        [Fact]
        public void AChartThatCannotBeWrittenIsReportedInsteadOfFailingUnseen()
        {
            var phone = AccountTests.LoggedIn();
            phone.Tap("Chart");
            var chart = (HybridWebView)((FlyoutPage)phone.App.MainPage).Detail.Navigation.NavigationStack.Last().FindByName("chart_web");
            // A folder where the day's chart file goes, so writing it fails.
            Directory.CreateDirectory(Path.Combine(DependencyService.Get<IPathService>().DownloadFolder, "chart_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf"));
            phone.Ui.Invoke(() => chart.InvokeAction("{\"action\":\"saveChart\"}"));
            // Wait returns what the phone reported during that second, and it must include an
            // error alert.
            Assert.Contains("ALERT \"Error\"", phone.Wait(1));
        }

        [Fact]
        public void ChartsSellOpensASellPositionAtTheBid()
        {
            var state = State.Load();
            var phone = OrderTests.Still(state);
            // The view model is built directly, with no chart page, and sells an amount of 2
            // GBPUSD.
            var chart = new WebChartViewModel { Symbol = BaseVM.SymbolList.First(s => s.Symbol == "GBPUSD"), Amount = "2" };
            phone.Ui.Invoke(() => chart.SellCommand.Execute(null));
            // Polls up to 20 times at 0.25 seconds, so about 5 seconds, and stops as soon as
            // Positions holds four entries.
            for (var i = 0; i < 20 && state.Positions.Count < 4; i++)
                phone.Wait(0.25);
            Assert.Equal((2L, 2, 1.2641m), (state.Positions.Last().SymbolId, state.Positions.Last().BuySell, state.Positions.Last().OpenPrice));
        }
    }
}
