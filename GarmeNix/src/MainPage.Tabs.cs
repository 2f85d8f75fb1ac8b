/*
 * Loads a lazy tab's screen only when that tab becomes current, for the trades, net trades and
 * history tabs.
 */
namespace GarmeNix
{
    public partial class MainPage
    {
        /// <summary>Each tab loads its screen when it is shown.</summary>
        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // Pages of any other type match no case.
            switch (CurrentPage)
            {
                case TradesLazyViewPage trades:
                    trades.LoadPage();
                    break;
                case NetTradeLazyViewPage netTrades:
                    netTrades.LoadPage();
                    break;
                case HistoryLazyViewPage history:
                    history.LoadPage();
                    break;
            }
        }
    }
}
