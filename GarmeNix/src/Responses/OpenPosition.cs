/*
 * Holds one open trading position read from JSON and builds the text shown for it. Most prices and
 * amounts are kept as strings in backing fields, so each decimal property and its Formatted twin
 * read and write the same text, and the decimal getter parses it back, giving 0 when the text is
 * null. Stop-loss and take-profit orders held in ManageOrders feed BuildSLTPString, and
 * RemoveSLTPOrder and updateSLTP rebuild those strings and raise change notices for bindings.
 * FormatValues and Symbol_PropertyChanged turn the PosSymbol quote into the current-price text,
 * either from the Bid or, for USDZAR quoted in USD, from the Ask.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Newtonsoft.Json;
using GarmeNix.Helpers;

namespace GarmeNix.Responses
{
    /// <summary>
    /// Class for the OpenPosition
    /// </summary>
    public partial class OpenPosition : INotifyPropertyChanged, INotifyCollectionChanged
    {
        #region Private Backing Fields
        /// <summary>
        /// Private Backing fields for the class variables
        /// </summary>
		 public ObservableCollection<PendingOrder> ManageOrders;
		 
         private string _key;
         private string _formatedinterest;
         private bool _isFreezed;
         public long PosCounts;
         private long _SymbolID;
         private string _SymbolName;
         private int buysell;
         private string _FormattedOpenAndCurrent;
         private string _NetHedge;
         private string _formattedProfit;
         /// <summary>
         /// Newtonsoft fills this private field from the JSON Note member because of the attribute,
         /// while the Note property below is ignored by JSON and its setter drops any value.
         /// </summary>
         [JsonProperty("Note")]
         private string note;
         private long _id;
         public string slValue;
         public string tPValue;
         /// <summary>
         /// The JSON Time member lands in this field, not in the Time property, which is marked
         /// JsonIgnore and backed by the separate time field.
         /// </summary>
         [JsonProperty("Time")]
         public string Ftime;
         private string time;
         private string _PosrDesc;
         private string _CloseButtonDesc;
         private string _formattedAmount;
         public string formattedCurrentPrice;
         public string FormattedOpenVal;
         public string FormattedClosePrice;
         private System.Drawing.Color _profitColor;
         public string formattedOpenPrice;
         public string FormattedStopLoss;
         public string FormattedTakeProfit;
         private string _BuySellDesc;
         public string FormattedRefPrice;
         private string _transType;
         private MWSymbol _PosSymbol;
         private bool _isChecked;
         private PendingOrder _MOrder;

        #endregion

        #region Public Properties
        /// <summary>
        /// All the public properties that allows access from other classes
        /// </summary>
        /// 
        public bool EnableCloseAll 
        { 
            get 
            { 
                // True only when ProfitColorConverter rates both ProfitLoss and Interest as a loss
                // (red); a loss on just one of them gives false.
                return (ProfitColorConverter.CheckIfLoss(ProfitLoss).Color()==TextColor.Red) && (ProfitColorConverter.CheckIfLoss(Interest).Color() == TextColor.Red); 
            } 
        }

        public string Key { get { return _key; } set { _key = value; } }
        [JsonProperty("ClosePrice")]
        public decimal ClosePrice { get { return FormattedClosePrice == null ? default(decimal) : Convert.ToDecimal(FormattedClosePrice); } set { FormattedClosePrice = value.ToString(); } }
        /// <summary>
        /// Shares _formattedProfit with FormattedProfit; both directions use en-US, so 12.5 is
        /// stored as "12.5" and parsed back as 12.5 whatever the device culture.
        /// </summary>
        [JsonProperty("ProfitLoss")]
        public decimal ProfitLoss { get { return _formattedProfit == null ? default(decimal) : Convert.ToDecimal(_formattedProfit, new System.Globalization.CultureInfo("en-US")); } set { _formattedProfit = value.ToString(new System.Globalization.CultureInfo("en-US")); } }
        [JsonProperty("Commission")]
        public decimal Commission { get; set; }
        /// <summary>
        /// Interest and FormatedInterest share _formatedinterest; here the number is written and
        /// parsed with the current culture, unlike ProfitLoss.
        /// </summary>
        [JsonProperty("Interest")]
        public decimal Interest { get { return _formatedinterest == null ? default(decimal) : Convert.ToDecimal(_formatedinterest); } set { _formatedinterest = value.ToString(); } }
        
        /// <summary>
        /// The setter calls ToString on the incoming string, so it stores the same text, and a null
        /// value throws.
        /// </summary>
        public string FormatedInterest { get { return _formatedinterest; } set { _formatedinterest = value.ToString(); } }
        [JsonProperty("IsFreezed")]
        public bool IsFreezed { get { return _isFreezed; } set { _isFreezed = value; OnPropertyChanged("IsFreezed"); } }
        /// <summary>
        /// Reads and writes formattedOpenPrice, the same field as FormattedOpenPrice,
        /// round-tripping through current-culture text.
        /// </summary>
        [JsonProperty("OpenPrice")]
        public decimal OpenPrice { get { return formattedOpenPrice == null ? default(decimal) : Convert.ToDecimal(formattedOpenPrice); } set { formattedOpenPrice = value.ToString(); } }
        [JsonProperty("Symbol")]
        public long SymbolId { get { return _SymbolID; } set { _SymbolID = value; } }
		/// <summary>
		/// Sl and Tp share FormattedStopLoss and FormattedTakeProfit; RemoveSLTPOrder sets them to
		/// 0, which is stored as "0".
		/// </summary>
		[JsonProperty("SL")]
        public decimal Sl { get { return FormattedStopLoss == null ? default(decimal) : Convert.ToDecimal(FormattedStopLoss); } set { FormattedStopLoss = value.ToString(); } }
        [JsonProperty("TP")]
        public decimal Tp { get { return FormattedTakeProfit == null ? default(decimal) : Convert.ToDecimal(FormattedTakeProfit); } set { FormattedTakeProfit = value.ToString(); } }
        [JsonProperty("SymbolName")]
        public string SymbolName { get { return _SymbolName; } set { _SymbolName = value; } }
        [JsonProperty("BuySell")]
        public int BuySell { get { return buysell; } set {  buysell = value;} }
        
        public string FormattedProfit { get { return _formattedProfit; } set { _formattedProfit = value; OnPropertyChanged("FormattedProfit"); } }
        /// <summary>
        /// Joins the stored open text and formattedCurrentPrice with " / ", so "1.2000" and
        /// "1.2050" give "1.2000 / 1.2050"; the setter only replaces the left part.
        /// </summary>
        public string FormattedOpenAndCurrent { get { return _FormattedOpenAndCurrent + " " + "/" + " " + formattedCurrentPrice; } set { _FormattedOpenAndCurrent = value; } }
        /// <summary>
        /// FormatValues uses a zero RefPrice to choose updateFormattedValues over formatting the
        /// symbol quote.
        /// </summary>
        [JsonProperty("RefPrice")]
        public decimal RefPrice { get { return FormattedRefPrice == null ? default(decimal) : Convert.ToDecimal(FormattedRefPrice); } set { FormattedRefPrice = value.ToString(); } }
        [JsonIgnore]
        public string Note { get { return note; } set { }}
        [JsonProperty("ID")]
        public long Id { get { return _id; } set { _id = value; } }
        /// <summary>
        /// SLValues and TPValues expose the strings BuildSLTPString builds; their setters discard
        /// values, so only that method changes them.
        /// </summary>
        public string SLValues { get { return slValue; } set { }}

        public string NetHedge { get { return _NetHedge; } set { _NetHedge = value; OnPropertyChanged("NetHedge"); } }
        public string TPValues { get { return tPValue; } set { } }
        #endregion

        #region Public Methods
        /// <summary>
        /// Call to update an sltpand repaint
        /// </summary>
        /// <param name="pendingOrder"></param>
        public void updateSLTP(PendingOrder pendingOrder)
        {
            // The strings are rebuilt from ManageOrders before any notice is raised, so handlers
            // reading SLValues or TPValues see the new text.
            BuildSLTPString();
            OnPropertyChanged("Sl");
            OnPropertyChanged("Tp");
            OnPropertyChanged("SLValues");
            OnPropertyChanged("TPValues");
            OnPropertyChanged("Slprice");
            OnPropertyChanged("TPPrice");
        }

        public void RemoveSLTPOrder(PendingOrder order)
        {
            // ManageOrders must not be null here, since Contains is called on it; only an order
            // found in the list clears its matching price to 0.
            if (this.ManageOrders.Contains(order))
            {
                ManageOrders.Remove(order);
                switch (order.OrderType)
                {
                    case OrderTypesEnum.StopLost:
                        Sl = 0;
                        break;
                    case OrderTypesEnum.TakeProfit:
                        Tp = 0;
                        break;
                }
            }
            // Runs whether or not the order was found, so the strings are rebuilt and notices sent
            // in either case.
            updateSLTP(order);
        }

        public void BuildSLTPString()
        {
            // Each loop keeps the last matching order it meets, so with stop-loss orders 7 and
            // then 9 slValue ends as ",Entry/SL/9"; a null or empty ManageOrders leaves both
            // strings empty.
            slValue = "";
            if (ManageOrders != null)
            {
                foreach (PendingOrder o in ManageOrders)
                {
                    if (o.OrderType == OrderTypesEnum.StopLost)
                    {
                        slValue = ",Entry/SL/" + o.Id;
                    }
                }
            }

            tPValue = "";
            if (ManageOrders != null)
            {
                foreach (PendingOrder o in ManageOrders)
                {
                    if (o.OrderType == OrderTypesEnum.TakeProfit)
                    {
                        tPValue = ",Entry/TP/" + o.Id;

                    }
                }
            }
        }
        #endregion
        #region PoroOnProperty
        [JsonIgnore]
        public string Time { get { return time; } set { time = value; } }
        /// <summary>
        /// With SymbolName "ABC", FormattedAmount "1,000", FormattedOpenVal "1.2345", BuySellDesc
        /// "Buy" and TransType "T" this reads "ABC 1,000 @  1.2345 Buy T", with two spaces after
        /// the @.
        /// </summary>
        public string PosDesc => $"{(SymbolName)}" + " " + FormattedAmount 
                                                   + " @ " 
                                                   + " " + FormattedOpenVal
                                                   + " "
                                                   + BuySellDesc + " " + TransType;
        /// <summary>
        /// Puts side and type before the amount, so the same values give "ABC Buy T @ 1,000".
        /// </summary>
        public string ChartPosDesc => $"{(SymbolName)}"+
                                                   " "+BuySellDesc+" "+ TransType+" @ "+ FormattedAmount;
        public string CloseButtonDesc 
        { 
            get { return _CloseButtonDesc; } 
            set { _CloseButtonDesc = value; } 
        }
        [JsonProperty("Amount")]
        public decimal Amount { get { return _formattedAmount == null ? 0 : Convert.ToDecimal(_formattedAmount, new System.Globalization.CultureInfo("en-US")); } set { _formattedAmount = value.ToString(new System.Globalization.CultureInfo("en-US")); } }
        /// <summary>
        /// The value must be parseable as an int, and it is shown with thousands separators, for
        /// example "1500000" becomes "1,500,000". Amount then parses this comma-separated text in
        /// the en-US culture.
        /// </summary>
        public string FormattedAmount { get { return _formattedAmount; } set { _formattedAmount = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:n0}", Convert.ToInt32(value)); } }
        public string FormattedCurrrentPrice { get { return formattedCurrentPrice; } set { formattedCurrentPrice = value; OnPropertyChanged("FormattedCurrrentPrice"); } }
        public string FormattedOpenPrice { get { return formattedOpenPrice; } set { formattedOpenPrice = value; OnPropertyChanged("FormattedOpenPrice"); } }
        public System.Drawing.Color ProfitColor { get { return _profitColor; } set { _profitColor = value;  _profitColor = value; OnPropertyChanged("ProfitColor"); } }
        public string BuySellDesc { get { return _BuySellDesc; } set { _BuySellDesc = value; } }
        [JsonProperty("TransType")]
        public string TransType { get { return _transType; } set { _transType = value; } }
        public MWSymbol PosSymbol { get { return _PosSymbol; } set { _PosSymbol = value; } }
        public PendingOrder MOrder { get { return _MOrder; } set { _MOrder = value; } }
        public bool isChecked { get { return _isChecked; } set { _isChecked = value; } }
        void Symbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Bid or Ask changes reformat the price; every other symbol property change is
            // ignored.
            if (e.PropertyName == "Bid" || e.PropertyName == "Ask")
            {
                // Digits picks both divisor and decimals: 2 or fewer gives 100 and two places, 3
                // gives 1000 and three, more gives 10000 and four. With Digits 4 and Bid 123456
                // the text is "R12.3456", the leading R being copied as a literal by the custom
                // format.
                decimal divider = PosSymbol.Digits <= 2 ? 100 : PosSymbol.Digits == 3 ? 1000 : 10000;
                string format = PosSymbol.Digits <= 2 ? "R#,###,##0.00" : PosSymbol.Digits == 3 ? "R#,###,##0.000" : "R#,###,##0.0000";
                // USDZAR quoted in USD shows the Ask; every other case shows the Bid.
                if (this.SymbolName == "USDZAR" && PosSymbol.QteCurrency == "USD")
                    FormattedCurrrentPrice = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:" + format + "}", (this.PosSymbol.Ask / divider));
                else
                    FormattedCurrrentPrice = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:" + format + "}", (this.PosSymbol.Bid / divider));
            }
        }
        /// <summary>
        /// Function to format the properties
        /// </summary>
        public void FormatValues()
        {
            // A zero RefPrice hands formatting to updateFormattedValues, and the colour is set
            // only when that call returns true.
            if (this.RefPrice == 0)
            {
                if (this.updateFormattedValues())
                {
                    // FormattedProfit is parsed in en-US; a value above 0 gives Blue, while 0 or a
                    // loss gives Red.
                    ProfitColor = Convert.ToDecimal(this.FormattedProfit, new System.Globalization.CultureInfo("en-US")) > 0 ? System.Drawing.Color.Blue : System.Drawing.Color.Red;
                }
            }
            else
            {
                // This branch needs PosSymbol set; the divisor comes from GetDivider rather than
                // the Digits table in Symbol_PropertyChanged, while Digits still picks the number
                // of decimals.
                int Divider = GetDivider(this.PosSymbol);
                string format = PosSymbol.Digits <= 2 ? "R#,###,##0.00" : PosSymbol.Digits == 3 ? "R#,###,##0.000" : "R#,##0.0000";
                if (this.SymbolName == "USDZAR" && PosSymbol.QteCurrency == "USD")
                    FormattedCurrrentPrice = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:" + format + "}", (this.PosSymbol.Ask / Divider));
                else
                    FormattedCurrrentPrice = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:" + format + "}", (this.PosSymbol.Bid /Divider));
            }
            // Runs on both branches: OpenPrice is shown with grouping and four decimals, so 1.2
            // becomes "1.2000" and 12345.6 becomes "12,345.6000".
            FormattedOpenVal = String.Format(new System.Globalization.CultureInfo("en-US"), "{0:n4}", Convert.ToDecimal(this.OpenPrice));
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
