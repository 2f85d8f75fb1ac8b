/*
 * Represents a pending order read from JSON and keeps its display text and trigger checks in step
 * with its symbol's quotes. As in OpenPosition, prices and amounts live in string backing fields
 * that the decimal properties parse back. OrderSymbol_PropertyChanged and FormatValues both derive
 * CurrentPrice from the OrderSymbol Bid divided by GetDivider, and the CurrentPrice setter records
 * -1 for stop-loss and take-profit orders. FormatValues also compares the quote with
 * OrderOpenPrice for each limit type, calls OnOpenOrderPlaced once the limit is reached, and then
 * sets the price colour.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using static GarmeNix.Responses.PendingOrder;
using GarmeNix.Helpers;
using GarmeNix.Services;
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class PendingOrder : INotifyPropertyChanged, INotifyCollectionChanged
    {
        #region backing fields
        public OpenPosition Position;
        private string managedTicket;
        private OpenPosition managedPosition;
        private long _SymbolID;
        private string _SymbolName;
        private long _buySell;
        private string _note;
        private long _id;
        private string time;
        private string _TypeDesc;
        private string _BuySellDesc;
        private string _FormattedCurrentAndOpenPrice;
        private string _formattedAmount;
        private string _formattedCurrrentPrice;
        private string _formattedCurrrentPriceAndOpenPrice;
        private string _formattedOpenPrice;
        private string _formattedStopLoss;
        private string _formattedTakeProfit;
        private MWSymbol _OrderSymbol;
        private string transType;
        private bool _isChecked;

        #region Public Properties
        public bool EnableCloseAll
        {
            get
            {
                // True only for stop-loss or take-profit orders whose ReturnProfitLost result and
                // Interest are both rated a loss (red) by ProfitColorConverter.
                return
			 (
				(
					(ProfitColorConverter.CheckIfLoss(this.ReturnProfitLost()).Color() == TextColor.Red && ProfitColorConverter.CheckIfLoss(this.Interest).Color() == TextColor.Red
					)
					&& (this.OrderType == OrderTypesEnum.StopLost || this.OrderType == OrderTypesEnum.TakeProfit)
				)
			 );
            }
        }
        /// <summary>
        /// All the public properties that allows access from other classes
        /// </summary>
        [JsonProperty("OpenPrice")]
        public decimal OpenPrice { get { return _formattedOpenPrice == null ? OrderOpenPrice : Convert.ToDecimal(_formattedOpenPrice); } set { _formattedOpenPrice = value.ToString(); } }
        [JsonProperty("ManagedTKTID")]
        public string ManagedTktid { get { return managedTicket; } set { managedTicket = value; } }

        public OpenPosition ManagedPosition { get { return managedPosition; } set { managedPosition = value; } }

        [JsonProperty("CurrentPrice")]
        public decimal CurrentPrice
        {

            // Null text reads as 0; once the setter has run for a stop-loss or take-profit order,
            // this reads -1.
            get { return _formattedCurrrentPrice == null ? default(decimal) : Convert.ToDecimal(_formattedCurrrentPrice); }
            set
            {
                // Limit and stop-limit orders keep the incoming value. Stop-loss and take-profit
                // orders store -1, so reading it back gives -1.
                _formattedCurrrentPrice = (OrderType == OrderTypesEnum.BuyLimit || OrderType == OrderTypesEnum.SellLimit || OrderType == OrderTypesEnum.BuyStopLimit || OrderType == OrderTypesEnum.SellStopLimit ? value : -1).ToString();
            }
        }
        [JsonProperty("Symbol")]
        public long Symbol { get { return _SymbolID; } set { _SymbolID = value; } }

        /// <summary>
        /// PriceColor is write-only; it stores into priceCol and raises a PriceColor notice.
        /// </summary>
        public System.Drawing.Color PriceColor { set { priceCol = value; OnPropertyChanged("PriceColor"); } }
        void OrderSymbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // val is 2 when the server clock is GMT, otherwise 3, and scales the PriceDifference
            // adjustment below.
            int val = ConnectionManager.LoginManager.IsServerTimeGMT ? 2 : 3;
            // Without a live spot price the base is 0, so only the 20:00 adjustment can make
            // CurrentPrice non-zero.
            var spotPrice = OrderSymbol.IsSpotPriceLive ? OrderSymbol.Bid / GetDivider(OrderSymbol) : 0;
            // The adjustment applies only during the minute the local clock reads 20:00: USDZAR
            // quoted in USD multiplies PriceDifference by val, so 0.3 with val 3 adds 0.9, while
            // other symbols divide it, adding 0.1.
            if (SymbolName == "USDZAR" && OrderSymbol.QteCurrency == "USD")
            {
                CurrentPrice = spotPrice + (DateTime.Now.Hour == 20 && DateTime.Now.Minute == 00 ? OrderSymbol.PriceDifference * val : 0);
                // The text is read back from CurrentPrice, so a limit order with spot 18.5 shows
                // "R18.5000", while stop-loss and take-profit orders format the stored -1.
                FormattedCurrentAndOpenPrice = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:R#,###,##0.0000}", Convert.ToDecimal(CurrentPrice));
            }
            else
            {
                CurrentPrice = spotPrice + (DateTime.Now.Hour == 20 && DateTime.Now.Minute == 00 ? OrderSymbol.PriceDifference / val : 0);
                FormattedCurrentAndOpenPrice = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:R#,###,##0.0000}", Convert.ToDecimal(CurrentPrice));
            }
        }
        /// <summary>
        /// Sl and Tp share their fields with FormattedStopLoss and FormattedTakeProfit, and null
        /// text reads as 0.
        /// </summary>
        [JsonProperty("SL")]
        public decimal Sl { get { return _formattedStopLoss == null ? default(decimal) : Convert.ToDecimal(_formattedStopLoss); } set { _formattedStopLoss = value.ToString(); } }
        [JsonProperty("TP")]
        public decimal Tp { get { return _formattedTakeProfit == null ? default(decimal) : Convert.ToDecimal(_formattedTakeProfit); } set { _formattedTakeProfit = value.ToString(); } }
        [JsonProperty("SymbolName")]
        public string SymbolName { get { return _SymbolName; } set { _SymbolName = value; } }
        [JsonProperty("BuySell")]
        public long BuySell { get { return _buySell; } set { _buySell = value; } }
        /// <summary>
        /// The setter discards its value, so Note keeps whatever _note already holds.
        /// </summary>
        public string Note { get { return _note; } set { } }
        [JsonProperty("ID")]
        public long Id { get { return _id; } set { _id = value; } }
        [JsonProperty("Time")]
        public string Time { get { return time; } set { time = value; } }
        /// <summary>
        /// Setting Amount goes through FormattedAmount, rounding to whole units with grouping
        /// (1500.6 becomes "1,501") and raising its notice; reading parses that en-US text back.
        /// </summary>
        public decimal Amount { get { return _formattedAmount == null ? default(decimal) : Convert.ToDecimal(_formattedAmount, new System.Globalization.CultureInfo("en-US")); } set { FormattedAmount = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:n0}", value); } }
        public string FormattedAmount { get { return _formattedAmount; } set { _formattedAmount = value; OnPropertyChanged("FormattedAmount"); } }
        /// <summary>
        /// Writes the same field as CurrentPrice directly, so text set here is not replaced by -1
        /// the way the CurrentPrice setter does.
        /// </summary>
        public string FormattedCurrrentPrice { get { return _formattedCurrrentPrice; } set { _formattedCurrrentPrice = value; OnPropertyChanged("FormattedCurrentPrice"); } }
        public string TypeDesc { get { return _TypeDesc; } set { _TypeDesc = value; } }
        /// <summary>
        /// Shares _formattedOpenPrice with OpenPrice; when it is null, OpenPrice returns
        /// OrderOpenPrice and this getter formats OrderOpenPrice with the current culture, so 18.5
        /// gives "R18.5000" under en-US.
        /// </summary>
        public string FormattedOpenPrice
        {
            get { return _formattedOpenPrice ?? Convert.ToDecimal(OrderOpenPrice).ToString("R#,###,##0.0000"); }
            set { _formattedOpenPrice = value; OnPropertyChanged("FormattedOpenPrice"); }
        }
        public string FormattedStopLoss { get { return _formattedStopLoss; } set { _formattedStopLoss = value; OnPropertyChanged("FormattedStopLoss"); } }
        public string FormattedTakeProfit { get { return _formattedTakeProfit; } set { _formattedTakeProfit = value; OnPropertyChanged("FormattedTakeProfit"); } }
        public string BuySellDesc { get { return _BuySellDesc; } set { _BuySellDesc = value; } }
        /// <summary>
        /// With SymbolName "ABC", BuySellDesc "Buy", TypeDesc "Limit", FormattedAmount "1,000" and
        /// open text "R18.5000" this reads "ABC Buy Limit @ 1,000 R18.5000".
        /// </summary>
        public string OrderDesc => $"{(SymbolName)}" + " " + BuySellDesc + " " + TypeDesc + " @ " + FormattedAmount + " " + FormattedOpenPrice;
        /// <summary>
        /// The same values give "ABC 1,000 @ R18.5000".
        /// </summary>
        public string ChartOrderDesc => $"{(SymbolName)}" + " " + FormattedAmount + " @ " + FormattedOpenPrice;
        public string FormattedCurrentAndOpenPrice { get { return _FormattedCurrentAndOpenPrice; } set { _FormattedCurrentAndOpenPrice = value; OnPropertyChanged("FormattedCurrentAndOpenPrice"); } }
        public MWSymbol OrderSymbol { get { return _OrderSymbol; } set { _OrderSymbol = value; } }
        [JsonProperty("TransType")]
        public string TransType { get { return transType; } set { transType = value; } }
        public bool isChecked { get { return _isChecked; } set { _isChecked = value; } }

        #endregion
        #endregion
        #region Public Methods
        /// <summary>
        /// Function to format the properties
        /// </summary>
        public void FormatValues()
        {
            // When the spot price is not live, CurrentPrice is set to 0, which stop-loss and
            // take-profit types then store as -1. OrderSymbol must not be null.
            CurrentPrice = OrderSymbol.IsSpotPriceLive ? OrderSymbol.Bid / GetDivider(OrderSymbol) : 0;
            // The waiting indicator is closed after CurrentPrice is set and before the trigger
            // checks run.
            MessageCenter.getInstance().closeWaitingIndicator(null, null);
            // Only the four limit types are checked; stop-loss, take-profit and any other type
            // skip OnOpenOrderPlaced.
            switch (OrderType)
            {
                case OrderTypesEnum.BuyLimit:
                    // A buy limit fires once the price falls to or below OrderOpenPrice, testing
                    // the Ask for USDZAR quoted in USD and the Bid otherwise; a divided Bid of
                    // 18.40 against an open price of 18.50 fires.
                    if (SymbolName == "USDZAR" && OrderSymbol.QteCurrency == "USD")
                    {
                        if (OrderSymbol.Ask / GetDivider(OrderSymbol) <= OrderOpenPrice)
                        {
                            OnOpenOrderPlaced(new object(), new EventArgs());
                        }
                    }
                    else
                    {
                        if (OrderSymbol.Bid / GetDivider(OrderSymbol) <= OrderOpenPrice)
                        {
                            OnOpenOrderPlaced(new object(), new EventArgs());
                        }
                    }
                    break;
                // A sell limit fires once the divided Bid reaches or rises above OrderOpenPrice.
                case OrderTypesEnum.SellLimit:
                    if (OrderSymbol.Bid / GetDivider(OrderSymbol) >= OrderOpenPrice)
                    {
                        OnOpenOrderPlaced(new object(), new EventArgs());
                    }
                    break;
                case OrderTypesEnum.BuyStopLimit:
                    // A buy stop-limit fires once the price reaches or rises above OrderOpenPrice,
                    // with the same Ask-or-Bid choice as the buy limit.
                    if (SymbolName == "USDZAR" && OrderSymbol.QteCurrency == "USD")
                    {
                        if (OrderSymbol.Ask / GetDivider(OrderSymbol) >= OrderOpenPrice)
                        {
                            OnOpenOrderPlaced(new object(), new EventArgs());
                        }
                    }
                    else
                    {
                        if (OrderSymbol.Bid / GetDivider(OrderSymbol) >= OrderOpenPrice)
                        {
                            OnOpenOrderPlaced(new object(), new EventArgs());
                        }
                    }
                    break;
                // A sell stop-limit fires once the divided Bid falls to or below OrderOpenPrice.
                case OrderTypesEnum.SellStopLimit:
                    if (OrderSymbol.Bid / GetDivider(OrderSymbol) <= OrderOpenPrice)
                    {
                        OnOpenOrderPlaced(new object(), new EventArgs());
                    }
                    break;
            }
            // For the limit types the colour depends only on whether the undivided Bid exceeds
            // OrderOpenPrice, giving Blue, or not, giving Red; both BuySell branches apply the
            // same test. Other types get Black written straight to priceCol, with no PriceColor
            // notice.
            if (OrderType == OrderTypesEnum.BuyLimit || OrderType == OrderTypesEnum.SellLimit || OrderType == OrderTypesEnum.BuyStopLimit || OrderType == OrderTypesEnum.SellStopLimit)
            {
                OrderPriceColor = BuySell != 1
                                    ? ((OrderSymbol.Bid) > OrderOpenPrice ? System.Drawing.Color.Blue : System.Drawing.Color.Red)
                                    : ((OrderSymbol.Bid) > OrderOpenPrice ? System.Drawing.Color.Blue : System.Drawing.Color.Red);
            }
            else
                priceCol = System.Drawing.Color.Black;
        }

        #region Method
        /// <summary>
        /// called when ever a propery changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot lead to invoking null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        #endregion
        #region Event Handler
        /// <summary>
        /// Event handler for the property changed
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Event handler for the collection changed
        /// </summary>
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion
    }
}
