/*
 * Page holding the TradeView. Its BindingContext is an anonymous object, so XAML bindings must use
 * the names account and accountInfo. On appearing it reloads history for tab 1 or pending orders
 * for tab 2. LoadPage returns to tab 0 and titles it by whether the manage container is visible.
 */
using GarmeNix.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Responses;
using GarmeNix.Globals.StaticClass;

namespace GarmeNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradesLazyViewPage : ContentPage
    {
        public TradesLazyViewPage()
        {
            InitializeComponent();

            BindingContext = new { account = AccountMethods.GetAccount(), Globals.StaticClass.Globals.accountInfo };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (tradeView.tradeTabView.SelectedIndex == 1)
                tradeView.GetTradingHistoryPositions();
            else if (tradeView.tradeTabView.SelectedIndex == 2)
                _ = PendingOrdersWebSocket.GetOpenPositions();
        }

        public void LoadPage()
        {
            tradeView.tradeTabView.SelectedIndex = 0;
            tradeView.tradeTabView.Items[0].Text = tradeView.manageOpenTradesTabContainerBorder.IsVisible ? "My Trades" : "Open Positions";
        }
    }
}
