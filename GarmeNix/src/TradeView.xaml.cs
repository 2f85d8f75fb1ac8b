/*
 * Handles the trade tab segments. Tab 0 shows open positions. Tab 1 shows trade history: it hides
 * the manage-trades container and loads the history. Tab 2 refreshes pending orders over their
 * websocket. In advanced mode the first tab item is titled "My Trades" for both tab 0 and tab 1.
 */
using System;
using Syncfusion.XForms.Buttons;
using Xamarin.CommunityToolkit.Extensions;
using GarmeNix.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Responses;

namespace GarmeNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TradeView : ContentView
    {
        public TradeView()
        {
            InitializeComponent();
        }

        void segmentTrade_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            switch (e.Index)
            {
                case 0:
                    if (isAdvanced)
                        tradeTabView.Items[0].Text = "My Trades";
                    else
                        tradeTabView.Items[0].Text = "Open Positions";
                    // Each case clears its list's selection, so a row chosen earlier is not still
                    // marked after switching back.
                    openPositionsCollectionView.SelectedItem = null;
                    break;

                case 1:
                    manageOpenTradesTabContainerBorder.IsVisible = false;

                    if (isAdvanced)
                        tradeTabView.Items[0].Text = "My Trades";
                    else
                        tradeTabView.Items[0].Text = "Trade History";

                    GetTradingHistoryPositions(9000);
                    tradesHistoryCollectionView.SelectedItem = null;
                    break;

                case 2:
                    _ = PendingOrdersWebSocket.GetOpenPositions();
                    pendingOrdersCollectionView.SelectedItem = null;
                    break;
            }
        }
    }
}
