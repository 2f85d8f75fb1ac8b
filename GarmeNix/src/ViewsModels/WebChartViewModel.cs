/*
 * Holds the state behind a chart screen: the symbol and period to draw, an amount entry with
 * helper and error text, and buy and sell commands. LoadData records the symbol id, period, end
 * date and half-tick flag in properties that can only be set from inside the class. Each trade
 * command takes the entered amount and clears the entry fields. It then builds a trade request
 * from the symbol and that amount and passes it, with the stored credentials and auth details, to
 * Vx.GetTrade. The returned brokerage entries are grouped by trade type and each group is sent to
 * ChartWebView. The class declares its own PropertyChanged event and helper.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
    public partial class WebChartViewModel : ViewModels.BaseViewModel, INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// Used by both trade methods, both in the request and as the login passed to
        /// Trade_BrokerageRequest.
        /// </summary>
        private MWSymbol symbol;
        private bool enableDrawing;
        private string amount;
        private string _AmountHelperText;
        private bool _HasAmountError;
        private string _AmountError;
        private int volume;

        public MWSymbol Symbol
        {
            set
            {
                if (symbol != value)
                {
                    symbol = value;
                }
            }
        }

        public bool EnableDrawing
        {
            set
            {
                if (enableDrawing != value)
                {
                    enableDrawing = value;
                }
            }
        }

        public long ValidLotsLocation { get; }

        public WebChartPage ChartPage { get; internal set; }

        public override void OnCallBack()
        {
        }

        /// <summary>
        /// Stores the chart parameters for later reads; only the id is taken from the symbol.
        /// </summary>
        public void LoadData(MWSymbol symbolid, int period, string fromdate, string todate, bool getHalfTick)
        {
            ChartSymbolID = symbolid.Id;
            ChartPeriod = period;
            ChartToDate = todate;
            this.getChartHalfTick = getHalfTick;
        }

        public ICommand SellCommand { get; }

        /// <summary>
        /// The entered amount is captured before the fields are cleared, so the request uses it. If
        /// anything throws, the catch writes it back to the field.
        /// </summary>
        private async void SellTrade()
        {
            var requestedAmount = amount;
            Amount = "";
            AmountHelperText = "-";
            HasAmountError = false;
            AmountError = "";
            // OrderType 2 asks GetTrade for a sell (1 is a buy); price 1 is sent for both sides, and
            // the direction comes from the grouped brokerages GetTrade returns.
            try
            {
                var request = new ExecuteOrderTradeViewRequest { Symbol = symbol, OrderType = 2, Amount = requestedAmount.AsDouble(), price = 1, placeOrder = false, copyTrade = false, algoName = "", algoId = "1", hasSL = false, hasTP = false, selectedSlTp = 1, AutoSLTP = false };
                var loginrequest = new LoginRequest { clienthash = Vx.Userinfo.Clienthash, login = Vx.Userinfo.Login, password = Vx.Userinfo.Password };
                var data = Vx.GetTrade(request, loginrequest, CurrencyType.Dollar, volume, await AuthorisationService.GetAuthDetails());
                // Grouping by Type gives at most one group per trade type. Each group is sent only
                // when it exists, the sell group before the buy group.
                var groupedOrders = data.Trade_Brokerages.GroupBy(x => x.Type).ToList();
                if (groupedOrders.FirstOrDefault(x => x.Key == TradeType.Sell) is IGrouping<TradeType, TradeBrokerage> list)
                {
                    ChartWebView.Trade_BrokerageRequest(list.Key == TradeType.Buy && symbol.Login != request.Symbol.Login ? request.Symbol.Login : symbol.Login, 1, list.ToList());
                }
                if (groupedOrders.FirstOrDefault(x => x.Key == TradeType.Buy) is IGrouping<TradeType, TradeBrokerage> list1)
                {
                    ChartWebView.Trade_BrokerageRequest(list1.Key == TradeType.Buy && symbol.Login != request.Symbol.Login ? request.Symbol.Login : symbol.Login, 1, list1.ToList());
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                Amount = requestedAmount;
            }
        }

        public ICommand BuyCommand { get; }

        /// <summary>
        /// Same as SellTrade but asks for a buy (OrderType 1) and sends the Buy group first, then the Sell group.
        /// </summary>
        private async void BuyTrade()
        {
            var requestedAmount = amount;
            Amount = "";
            AmountHelperText = "-";
            HasAmountError = false;
            AmountError = "";
            try
            {
                var request = new ExecuteOrderTradeViewRequest { Symbol = symbol, OrderType = 1, Amount = requestedAmount.AsDouble(), price = 1, placeOrder = false, copyTrade = false, algoName = "", algoId = "1", hasSL = false, hasTP = false, selectedSlTp = 1, AutoSLTP = false };
                var loginrequest = new LoginRequest { clienthash = Vx.Userinfo.Clienthash, login = Vx.Userinfo.Login, password = Vx.Userinfo.Password };
                var data = Vx.GetTrade(request, loginrequest, CurrencyType.Dollar, volume, await AuthorisationService.GetAuthDetails());
                var groupedOrders = data.Trade_Brokerages.GroupBy(x => x.Type).ToList();
                if (groupedOrders.FirstOrDefault(x => x.Key == TradeType.Buy) is IGrouping<TradeType, TradeBrokerage> list1)
                {
                    ChartWebView.Trade_BrokerageRequest(list1.Key == TradeType.Buy && symbol.Login != request.Symbol.Login ? request.Symbol.Login : symbol.Login, 1, list1.ToList());
                }
                if (groupedOrders.FirstOrDefault(x => x.Key == TradeType.Sell) is IGrouping<TradeType, TradeBrokerage> list)
                {
                    ChartWebView.Trade_BrokerageRequest(list.Key == TradeType.Buy && symbol.Login != request.Symbol.Login ? request.Symbol.Login : symbol.Login, 1, list.ToList());
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                Amount = requestedAmount;
            }
        }

        public string Amount
        {
            set
            {
                if (amount != value)
                {
                    amount = value;
                }
            }
        }

        public string AmountHelperText
        {
            set
            {
                if (_AmountHelperText != value)
                {
                    _AmountHelperText = value;
                }
            }
        }

        public bool HasAmountError
        {
            set
            {
                if (_HasAmountError != value)
                {
                    _HasAmountError = value;
                }
            }
        }

        public string AmountError
        {
            set
            {
                if (_AmountError != value)
                {
                    _AmountError = value;
                }
            }
        }

        public long ChartSymbolID { get; private set; }
        public int ChartPeriod { get; private set; }
        public string ChartToDate { get; private set; }
        public bool getChartHalfTick { get; private set; }

        /// <summary>
        /// CallerMemberName fills in the calling member's name, so a property setter can call this
        /// with no argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Each command runs its async void trade method, so an exception there is seen only by
        /// that method's own catch block.
        /// </summary>
        public WebChartViewModel()
        {
            SellCommand = new Command(SellTrade);
            BuyCommand = new Command(BuyTrade);
        }
    }
}
