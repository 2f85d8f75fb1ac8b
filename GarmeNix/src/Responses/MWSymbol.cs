/*
 * Holds one trading symbol as Newtonsoft reads it from server JSON: quotes, spreads, offsets, deal
 * limits, session times and chart data. UpdateData keeps SimpleChartData as a fixed-length rolling
 * window. On the first call with data, it seeds DataMinimum. On later calls, it appends a sample
 * built from BidWithSpread and AskWithSpread and drops the oldest one. RefreshChartData sets
 * ChartPeriod and replaces ChartHistoryList with a fresh 59-entry series. IsSpotPriceLive combines
 * bid, LastQuote and the StopTrade settings, and OnPropertyChanged raises PropertyChanged for a
 * member name.
 */
using Xamarin.Forms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace GarmeNix.Responses
{
	using ChartData = ChartCandle;

	public partial class MWSymbol : INotifyPropertyChanged, System.Collections.Specialized.INotifyCollectionChanged
	{
		/// <summary>
		/// With Newtonsoft's default settings, TradingType is read from the JSON number (0
		/// Fulltrade, 1 BuyOnly, 2 Fixing) or from the member name.
		/// </summary>
		public enum TrdaingTypeEnum
		{
			Fulltrade,
			BuyOnly,
			Fixing
		}

		TrdaingTypeEnum _TradingType;
		/// <summary>
		/// JsonProperty lets Newtonsoft use a private getter, so properties like this one are still
		/// written when serializing, although other code can only set them.
		/// </summary>
		[JsonProperty("TradingType")] public TrdaingTypeEnum TradingType { set; private get; }

		string _BuyText;
		[JsonIgnore] public string BuyText { set; private get; }

		bool _SellButtonDisabled;
		public bool SellButtonDisabled { set; private get; }

		ObservableCollection<Model> _SimpleChartData ;
		/// <summary>
		/// UpdateData indexes this collection, so it must be non-null first; the constructor
		/// assigns an empty one.
		/// </summary>
		public ObservableCollection<Model> SimpleChartData { set; private get; }

		double _DataMinimum;
		/// <summary>
		/// Zero marks the window as not yet seeded; UpdateData then stores the first sample's
		/// minute instead of shifting.
		/// </summary>
		public double DataMinimum { set; private get; }

		/// <summary>
		/// An empty collection leaves everything unchanged. The seeding branch runs whenever
		/// DataMinimum is 0, including when the first sample's minute is 0, so that case seeds
		/// again on the next call instead of shifting.
		/// </summary>
		public void UpdateData()
        {            
            if (SimpleChartData.Count > 0)
            {
                if (DataMinimum == 0)
                {
                    DataMinimum = SimpleChartData[0].Date.Minute;
                }
                else
                {
                    // Adding before removing keeps at least one item, so indexing element 0 below
                    // cannot fail on a one-item window; the count ends where it started.
                    SimpleChartData.Add(new Model
                    {
                        Date = DateTime.Now,
                        High = BidWithSpread,
                        Low = AskWithSpread
                    });
                    SimpleChartData.RemoveAt(0);
                    // Example: if the new oldest sample is at 10:15, DataMinimum becomes 14; a
                    // sample at minute 0 gives -1.
                    DataMinimum = SimpleChartData[0].Date.Minute - 1;
                }
            }
        }

        /// <summary>
        /// The collection is still empty here, so the UpdateData call returns without changing
        /// anything.
        /// </summary>
        public MWSymbol()
        {
            SimpleChartData = new ObservableCollection<Model>() { };
            // Fulltrade is also the enum's default value 0.
            TradingType = TrdaingTypeEnum.Fulltrade;
            UpdateData();
        }

        string _groupHeader;
		[JsonIgnore]
		public string GroupHeader
		{
			set
			{
			}
		}

        bool _isFavorite;
		[JsonIgnore]
        public bool IsFavorite
        {
			set
			{
			}
        }

		string _FavoriteDesc;
		public string FavoriteDesc
        {
			set
			{
			}
        }

		bool _Isvisible = true;
		public bool IsVisible
		{
			set
			{
			}
		}

		bool isDisplay = true;
        public bool IsDisplay
        {
			set
			{
			}
        }

		bool tempisDisplay;
		
		public bool TempIsDisplay
        {
			set
            {
				// The incoming value is ignored; the setter snapshots the current isDisplay into
				// tempisDisplay.
				tempisDisplay = isDisplay;
            }
        }

		int _AllIndex;
		public int AllIndex
		{
			set
			{
			}
		}

		int _FavoritIndex;
		public int FavoritIndex {
			set {
			}
		}

		int _GroupIndex;
		public int GroupingIndex
        {
			set
            {
            }
        }

		[JsonProperty("RefSymbol")] public int RefSymbol { private get; set; }
		[JsonProperty("SymbolFactor")] public decimal SymbolFactor { private get; set; }
		[JsonProperty("PriceCase")] public decimal PriceCase { private get; set; }
		[JsonProperty("RefPriceCase")] public decimal RefPriceCase { private get; set; }
		[JsonProperty("Type")] public long Type { private get; set; }

		long symbolType;
		string _name;
		[JsonProperty("Name")]
		public string Name
		{
			get { return _name; }
			set
			{
				// String comparison is by value, so assigning an equal name stores nothing; no
				// change notification is raised either way.
				if(value != _name)
				{
					_name = value;
				}
			}
		}

		internal void RefreshChartData(ChartData previousCandle, ChartData newCandle, int period)
        {
			// ChartPeriod is set before the list is rebuilt.
			ChartPeriod = period;
			// A new list replaces the old one rather than clearing it, so code that still holds
			// the previous list keeps its contents.
			ChartHistoryList = new List<ChartData>();
			// i runs from 1 to 58, adding 58 copies of previousCandle; with newCandle appended,
			// the list always has 59 entries, newest last.
			for (int i = 1; i < 59; i++)
			{
				ChartHistoryList.Add(previousCandle);
			}
			ChartHistoryList.Add(newCandle);			
		}

		long unitId;
		public long AmountUnitId
		{
			set {
				unitId = value;
			}
		}

		string UnitDescription;

		public string AmountUnitDescription
		{
			set {
				UnitDescription = value;
			}
		}

		/// <summary>
		/// These auto-properties keep their own storage; the lower-case fields declared right after
		/// them, such as spreadOffset and spreadType, are separate variables that these properties
		/// do not write.
		/// </summary>
		[JsonProperty("SpreadOffset")] public long SpreadOffset { private get; set; }
		[JsonProperty("PriceOffset")] public decimal PriceOffset { private get; set; }
		[JsonProperty("SpreadType")] public int SpreadType { private get; set; }
		[JsonProperty("StopTradeIfNoPrices")] public bool StopTradeIfNoPrices { private get; set; }
		/// <summary>
		/// This value is a string; IsSpotPriceLive parses it as whole seconds, and text that does
		/// not parse counts as no time limit.
		/// </summary>
		[JsonProperty("StopTradeAfterSeconds")] public string StopTradeAfterSeconds { private get; set; }
		[JsonProperty("MaxAmountPerDeal")] public decimal MaxAmountPerDeal { private get; set; }
		long spreadOffset;
		int spreadType;
		bool stopTradeIfNoPrices;
		string stopTradeAfterSeconds;
		bool tradingStatus;

		public bool TradingStatus {
			set {
			}
		}

		string _TradingStatusDesc;
		public string TradingStatusDesc {
			get {
				// Reads the tradingStatus field, not the TradingStatus property; false, the
				// field's default, yields Disable.
				return (tradingStatus) ? "Enable" : "Disable";
			}
		}

		bool _SymbolIsLocked;
		public bool SymbolIsLocked {
			set {
			}
		}
		[JsonProperty("MinAmountPerDeal")] public decimal MinAmountPerDeal { private get; set; }
		int maxDigits;
		public int MaxDigits {
			set {
			}
		}

		public decimal LimitOffsetValue {
			set {
			}
		}

		public decimal StopOffsetValue {
			set {
			}
		}
		[JsonProperty("Commission")] public decimal Commission { set; private get; }
		[JsonProperty("LimitOffset")] public decimal LimitOffset { set; private get; }
		[JsonProperty("StopOffset")] public decimal StopOffset { set; private get; }
		[JsonIgnore]
		int _pipLocation;
		/// <summary>
		/// Newtonsoft populates this write-only property from the PipLocation key, and the setter
		/// stores the value in _pipLocation.
		/// </summary>
		[JsonProperty("PipLocation")]
		public int PipLocation
		{
			set
			{
				_pipLocation = value;
			}
		}
		
        string spread;
		[JsonProperty("Spread")]
		public string Spread
		{
			private get { return spread; }
			set
			{
				// Only a value that differs from the current one is stored; no notification
				// follows.
				if (value != spread)
				{
					spread = value;
				}
			}
		}

		public decimal SourcePlus {
			set {
			}
		}

		string offsetType;
		public string OffsetType {
			set {
			}
		}
		bool isUsed;
		[JsonProperty("IsUsed")] public bool IsUsed {
			set {
			}
		}
        bool hasPriv;
        [JsonProperty("HasPriv")] public bool HasPriv { set; private get; }

        bool justclose;
        [JsonProperty("JustClose")] public bool JustClose { set; private get; }

        bool buyOnly;
        [JsonProperty("BuyOnly")]
        public bool BuyOnly { set; private get; }
        bool isDelivery;
        [JsonProperty("IsDelivery")] public bool IsDelivery { set; private get; }

		[JsonProperty("MainUnitFactor")] public decimal MainUnitFactor { set; private get; }
		string binaryPayout;
		[JsonProperty("BinaryPayout")] public string BinaryPayout { set; private get; }
		string binaryPeriod;
		[JsonProperty("BinaryPeriod")] public string BinaryPeriod { set; private get; }

		string maxQuantity;
		[JsonProperty("MaxQuantity")] public string MaxQuantity {
			set {
			}
		}

		string formattedMaxQuantity;
		public string FormattedMaxQuantity {
			set {
			}
		}
		long tickPip;
		[JsonProperty("TickPip")] public long TickPip { set; private get; }
		string _ExpDate;
		public string ExpDate {
			set {
			}
		}

		long parentId;
		[JsonProperty("ParentID")] public long ParentId { set; private get; }
		/// <summary>
		/// This public field starts as null; Newtonsoft serializes public fields by default, so it
		/// is read from and written to a ChildSymbols key.
		/// </summary>
		public List<MWSymbol> ChildSymbols;

		string symbolDesc;
		[JsonProperty("SymbolDesc")] public string SymbolDesc {set;private get;}

		long mwColor;
		[JsonProperty("MWColor")] public long MwColor {set;private get;}
		bool reqoutable;
		[JsonProperty("Reqoutable")] public bool Reqoutable {
			set {
			}
		}
		public List<DeliveryItem> DeliveryItems;
		int _index;

		/// <summary>
		/// The Id property reads and writes this field, so internal code that sets id directly
		/// changes Id too.
		/// </summary>
		internal long id;
		[JsonProperty("ID")]
		public long Id
		{
			get { return id; }
			set
			{
				if(value != id)
                {
					id = value;
                }
			}
		}

        /// <summary>
        /// IsSpotPriceLive measures quote age against this time with DateTime.Now; until it is
        /// assigned, it is DateTime.MinValue, so an age limit then treats the price as stale.
        /// </summary>
        public DateTime LastQuote;
        public DateTime LocalLastAskQuote;
        public DateTime LocalLastBidQuote;
        public string lastquotetime1;
        decimal bid;
		/// <summary>
		/// IsSpotPriceLive tests the bid field for zero, so a symbol whose Bid was never set
		/// reports no live price.
		/// </summary>
		[JsonProperty("Bid")]
		public decimal Bid
		{
			get
			{
				return bid;
			}
			set
			{
				bid = value;
			}
		}

		decimal ask;
		[JsonProperty("Ask")]
		public decimal Ask
		{
			get
			{
				return ask;
			}
			set
			{
				ask = value;
			}
		}
		[JsonProperty("High")] public decimal High { set; private get; }
		[JsonProperty("Low")] public decimal Low { set; private get; }
		string lastquotetime;
		[JsonProperty("LastQuoteTime")] public string LastQuoteTime { set; private get; }
		List<ChartData> chartHistoryList;
        public string LastQuoteTime1 { set; private get; }
        ChartData chartHalfTick;
        int chartPeriod;
        string priceChanged;
        public Color BidColor
        {
            set {
            }
        }
        public Color BidProMWBgColor
        {
            set {
            }
        }
        public Color AskColor
        {
            set {
            }
        }
        public Color AskProMWBgColor
        {
            set {
            }
        }

        public Color AskProMWTextColor
        {
            set {
            }
        }
        public Color BidProMWTextColor
        {
            set {
            }
        }
        /// <summary>
        /// UpdateData records this value as Low in the chart sample, and BidWithSpread as High.
        /// </summary>
        [JsonProperty("AskWithSpread")] public decimal AskWithSpread { private get; set; }  
        public string PriceChangedPercentage 
        {
            set {
            }
        }

        public Color PriceChangedPercentageColor
        {
            set {
            }
        }

		[JsonProperty("BidWithSpread")] public decimal BidWithSpread { private get; set; }

		[JsonIgnore]
		string formattedaskwithspread;
		[JsonIgnore] public string FormattedAskWithSpread {
			set {
			}
		}
		
		string askPricePrefix;
		string AskPricePrefix;

		string askPriceMain;
		string AskPriceMain;

		string askPricePostfix;
		string AskPricePostfix;

		string bidPricePrefix;
		string BidPricePrefix;

		string bidPriceMain;
		string BidPriceMain;

		string bidPricePostfix;
		string BidPricePostfix;

		string textlow;
		public string TextLow {
			set {
			}
		}
		string texthigh;
		public string TextHigh {
			set {
			}
		}

		string _FormattedMinAmount;
		public string FormattedMinAmount {
			set {
			}
		}
		string _FormattedMaxAmount;
		public string FormattedMaxAmount {
			set {
			}
		}

		string formattedbidwithspread;
		public string FormattedBidWithSpread
		{
			set {
			}
		}

		string priceSpread;
		public string PriceSpread {
			set {
			}
		}

		string initMargin;
		public string InitialMargin {
			set {
			}
		}
		/// <summary>
		/// Only code in the same assembly can assign this value.
		/// </summary>
		public decimal SpreadDifference {
			get;
			internal set;
		}

		string chartHistory;

		public string ChartHistory {
			get { return chartHistory; }
			internal set {
			}
		}

		/// <summary>
		/// This is null until RefreshChartData or other assembly code assigns a list.
		/// </summary>
		public List<ChartData> ChartHistoryList {
			get { return chartHistoryList; }
			internal set {
				chartHistoryList = value;
			}
		}

		public ChartData ChartHalfTick {
			get { return chartHalfTick; }
			internal set {
			}
		}

		public int ChartPeriod {
			get { return chartPeriod; }
			internal set {
				chartPeriod = value;
			}
		}

		string _PriceDiff;
		public string PriceDiff
        {
			set {
            }
        }

		string _MaxAmountWithUnit;
		public string MaxAmountWithUnit
        {
            set {
            }
        }

		string _MinAmountWithUnit;
		public string MinAmountWithUnit
		{
			set {
			}
		}

		bool _symIsClosed;
		public bool SymbolIsClosed
		{
			set {
			}
		}

		bool _symIsClosedToday;
		public bool SymbolIsClosedToday
		{
			set {
			}
		}

		/// <summary>
		/// JsonIgnore keeps this public field out of serialization, so the linked symbol is neither
		/// written nor read with this object.
		/// </summary>
		[JsonIgnore]
		public MWSymbol ReferenceSymbol;

		[JsonIgnore]
		public string _WeeklyOpenDay;
		[JsonIgnore]
		public string WeeklyOpenDay
		{
			set
			{
				_WeeklyOpenDay = value;
			}
		}

		/// <summary>
		/// Unlike _WeeklyOpenDay, this public field has no JsonIgnore, so Newtonsoft writes and
		/// reads it under the key _WeeklyCloseDay.
		/// </summary>
		public string _WeeklyCloseDay;
		[JsonIgnore]
		public string WeeklyCloseDay
		{
			set
			{
				_WeeklyCloseDay = value;
			}
		}


		string openDayNumber;

		public string OpenDayNumber
		{
			set
			{
				openDayNumber = value;
			}
		}

		string closeDayNumber;
		public string CloseDayNumber
		{
			set
			{
				closeDayNumber = value;
			}
		}

		TimeSpan weeklyOpenTime;
		public TimeSpan WeeklyOpenTime
        {
			set {
			}
        }

		TimeSpan weeklyCloseTime;
		public TimeSpan WeeklyCloseTime
		{
			set {
			}
		}

		/// <summary>
		/// The three daily close/open pairs are stored as set, each as a time of day.
		/// </summary>
		TimeSpan dailyCloseTime1;
		public TimeSpan DailyCloseTime1
		{
			set
			{
				dailyCloseTime1 = value;
			}
		}

		TimeSpan dailyOpenTime1;
		public TimeSpan DailyOpenTime1
		{
			set
			{
				dailyOpenTime1 = value;
			}
		}

		TimeSpan dailyCloseTime2;
		public TimeSpan DailyCloseTime2
		{
			set
			{
				dailyCloseTime2 = value;
			}
		}

		TimeSpan dailyOpenTime2;
		public TimeSpan DailyOpenTime2
		{
			set
			{
				dailyOpenTime2 = value;
			}
		}

		TimeSpan dailyCloseTime3;
		public TimeSpan DailyCloseTime3
		{
			set
			{
				dailyCloseTime3 = value;
			}
		}

		TimeSpan dailyOpenTime3;
		public TimeSpan DailyOpenTime3
		{
			set
			{
				dailyOpenTime3 = value;
			}
		}

		public decimal ClosePrice
		{
			set
			{
			  
			}
		}

		/// <summary>
		/// Price digits, quote currency and the price difference, as the server sends them.
		/// </summary>
		[JsonProperty("Digits")] public int Digits { get; set; }
		[JsonProperty("QteCurrency")] public string QteCurrency { get; set; }
		[JsonProperty("PriceDifference")] public decimal PriceDifference { get; set; }
		[JsonIgnore] public bool HasSelected { get; set; }

		/// <summary>
		/// A quote is live once one has come, and, where the symbol stops trading without prices,
		/// while the last one is no older than StopTradeAfterSeconds.
		/// </summary>
		public bool IsSpotPriceLive =>
			bid != 0 && (!StopTradeIfNoPrices || !int.TryParse(StopTradeAfterSeconds, out int seconds)
				|| DateTime.Now - LastQuote <= TimeSpan.FromSeconds(seconds));

		/// <summary>
		/// CallerMemberName fills in the calling member's name when none is passed; the
		/// null-conditional call skips raising the event when there are no subscribers.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] String propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This event is declared to satisfy INotifyCollectionChanged.
        /// </summary>
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
