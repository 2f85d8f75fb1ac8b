/*
 * Defines the classes that Newtonsoft.Json fills from server replies: account history rows,
 * account and client reference arrays, wrappers that hold one string under the key "d", price
 * alerts, and chart candles. Most properties are plain wrappers over backing fields, and their
 * JsonProperty attributes map the wire key names. AccountHistory also carries display fields that
 * callers fill after deserialization, and its BS label is computed from Type and BuySell. In
 * Alert, only CurrentPrice and PriceColor raise PropertyChanged. Converter.Settings holds the
 * null-skipping serializer settings for these types.
 */
using System;

using System.Drawing;

using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;

namespace GarmeNix.Responses
{
    public partial class AccountHistory : INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// Auto-property mapped to the "Ticket" key. The internal fields ticket and type below are
        /// separate storage, and neither this property nor Type reads or writes them.
        /// </summary>
        [JsonProperty("Ticket")]
        public long Ticket { set; get; }

        [JsonProperty("Type")]
        public string Type { set; get; }

        internal long ticket;

        internal string type;

        private double _OADate;

        public double OADate
        {
            set { _OADate = value; }
        }

        private DateTime transactiondate;

        public DateTime TransactionDate
        {
            set { transactiondate = value; }
        }

        /// <summary>
        /// The JsonProperty sits on the private field, so Newtonsoft reads the "DateTime" key
        /// straight into it. The public property of the same name is JsonIgnore and write-only, so
        /// it plays no part in the JSON mapping.
        /// </summary>
        [JsonProperty("DateTime")]
        private string dateTime;
        [JsonIgnore]
        public string DateTime
        {
            set { dateTime = value; }
        }

        /// <summary>
        /// Has no attribute, so Newtonsoft matches it by its own name. Its value is independent of
        /// the dateTime field above.
        /// </summary>
        private string dateTime1;
        public string DateTime1
        {
            get { return dateTime1; }
            set { dateTime1 = value; }
        }

        private string bS;

        public string BS
        {
            // Builds the label from Type and BuySell on every read. Examples: Type "Order" with
            // BuySell "B" gives "BUY - STOP", and any other Type with "S" gives "SELL". A null
            // BuySell or a lower-case "b" gives "Not Known", because the comparisons are ordinal
            // and case-sensitive.
            get
            {
                return Type == "Order" ? (BuySell == "B" ? "BUY - STOP" : (BuySell == "S" ? "SELL - STOP" : "Not Known")) : (BuySell == "B" ? "BUY" : (BuySell == "S" ? "SELL" : "Not Known"));
            }
            // The setter stores into bS, which the getter never reads, so assigning BS or
            // deserializing a "BS" key does not change the label.
            set
            {

                bS = value;

            }
        }

        /// <summary>
        /// The wire key is "SymbolID", with an upper-case D. Alert exposes a similar identifier as
        /// a string instead of a long.
        /// </summary>
        [JsonProperty("SymbolID")]
        public long SymbolId
        {
            get { return symbolId; }
            set
            {
                symbolId = value;
            }
        }

        private long symbolId;

        [JsonProperty("Amount")]
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
            }
        }

        /// <summary>
        /// This backing field is internal, so code in the same assembly can change the amount
        /// without going through the Amount setter.
        /// </summary>
        internal decimal amount;

        private string buySell;

        [JsonProperty("BuySell")]
        public string BuySell
        {
            get { return buySell; }
            set
            {
                buySell = value;

            }
        }

        private string openTime;

        public string OpenTime
        {
            get { return openTime; }
            set
            {
                openTime = value;

            }
        }

        /// <summary>
        /// The wire keys are "OpenSL" and "CloseTP". The C# names use different casing, so the
        /// attributes are needed to keep the mapping explicit.
        /// </summary>
        [JsonProperty("OpenSL")]
        public decimal OpenSl
        {
            get { return openSl; }
            set
            {
                openSl = value;
            }
        }

        private decimal openSl;

        [JsonProperty("CloseTP")]
        public decimal CloseTp
        {
            get { return closeTp; }
            set
            {
                closeTp = value;
            }
        }

        private decimal closeTp;

        /// <summary>
        /// Has no JsonProperty, so it binds by its own name. FormattedDpWdAj holds a display string
        /// for it that is kept separately and is not derived from this value.
        /// </summary>
        public decimal DpWdAj
        {
            get { return dpWdAj; }
            set
            {
                dpWdAj = value;

            }
        }

        private decimal dpWdAj;

        /// <summary>
        /// Commission and Interest are kept as the received strings, unlike the decimal amounts, so
        /// callers must parse them before doing any arithmetic.
        /// </summary>
        [JsonProperty("Commission")]
        public string Commission
        {
            get { return _Commission; }
            set
            {
                _Commission = value;
            }
        }

        private string _Commission;

        [JsonProperty("Interest")]
        public string Interest
        {
            get { return _interest; }
            set
            {
                _interest = value;
            }
        }

        private string _interest;

        /// <summary>
        /// Has no attribute, so it binds by name. FormattedProfitLoss, ProfitColor and HasPL are
        /// separate fields and are not recomputed when this value changes.
        /// </summary>
        public decimal ProfitLoss
        {
            get { return profitLoss; }
            set
            {
                profitLoss = value;

            }
        }

        private decimal profitLoss;

        [JsonProperty("SymbolName")]
        public string SymbolName
        {
            get { return symbolname; }
            set
            {
                symbolname = value;

            }
        }

        [JsonProperty("Note")]
        public string Note
        {
            get { return note; }
            set
            {
                note = value;

            }
        }

        private string symbolname;
        private string note;
        /// <summary>
        /// A public field, which Newtonsoft's default resolver includes under the name "symbol"
        /// when serializing and deserializing.
        /// </summary>
        public MWSymbol symbol;

        /// <summary>
        /// The setter is internal, and Newtonsoft's default resolver does not use non-public
        /// setters. NetPL is therefore set only by code in this assembly, never from JSON, and the
        /// netPL field below is separate storage.
        /// </summary>
        public string NetPL { get; internal set; }

        private string netPL;

        [JsonProperty("OpenTicket")]
        public string OpenTicket
        {
            get { return _OpenTicket; }
            set
            {
                _OpenTicket = value;

            }
        }

        private string _OpenTicket;

        /// <summary>
        /// The wire key is lower-case "method", unlike the other keys in this class.
        /// </summary>
        [JsonProperty("method")]
        public string Method
        {
            get { return method; }
            set
            {
                method = value;

            }
        }

        private string method;

        /// <summary>
        /// This property and the Formatted* properties that follow have no JSON attributes. They
        /// hold presentation values assigned after loading, and none of their setters raises
        /// PropertyChanged.
        /// </summary>
        public Color ProfitColor
        {
            get { return profitColor; }
            set
            {
                profitColor = value;

            }
        }

        private Color profitColor;

        public bool HasPL
        {
            get { return _HasPL; }
            set
            {
                _HasPL = value;

            }
        }

        private bool _HasPL;

        public string FormattedOpenPrice
        {
            get { return _FormattedOpenPrice; }
            set
            {
                _FormattedOpenPrice = value;

            }
        }

        private string _FormattedOpenPrice;

        public string FormattedCloseTp
        {
            get { return _FormattedCloseTp; }
            set
            {
                _FormattedCloseTp = value;

            }
        }

        private string _FormattedCloseTp;

        public string FormattedProfitLoss
        {
            get { return _FormattedProfitLoss; }
            set
            {
                _FormattedProfitLoss = value;

            }
        }

        private string _FormattedProfitLoss;

        public string OpenAndClosePrice
        {
            get { return _OpenAndClosePrice; }
            set
            {
                _OpenAndClosePrice = value;

            }
        }

        private string _OpenAndClosePrice;

        public string FormattedOpenDate
        {
            get { return _FormattedOpenDate; }
            set
            {
                _FormattedOpenDate = value;

            }
        }

        private string _FormattedOpenDate;

        public string FormattedAmount
        {
            get { return _FormattedAmount; }
            set
            {
                _FormattedAmount = value;

            }
        }

        private string _FormattedAmount;

        public string FormattedDpWdAj
        {
            get { return _FormattedDpWdAj; }
            set
            {
                _FormattedDpWdAj = value;

            }
        }

        private string _FormattedDpWdAj;

        public string FormattedType
        {
            get { return _FormattedType; }
            set
            {
                _FormattedType = value;

            }
        }

        private string _FormattedType;

        /// <summary>
        /// A public field, so it is serialized as the enum's integer value. When it is never
        /// assigned, it holds TransAction, which is 0.
        /// </summary>
        public Types GeneralType;

        public string FormattedUnitPrice
        {
            get { return _FormattedUnitPrice; }
            set
            {
                _FormattedUnitPrice = value;

            }
        }

        private string _FormattedUnitPrice;

        public string BuySellDesc
        {
            get { return _BuySellDesc; }
            set
            {
                _BuySellDesc = value;

            }
        }

        private string _BuySellDesc;

        /// <summary>
        /// No setter in AccountHistory calls OnPropertyChanged, so a bound view sees changed values
        /// only when it reads the object again.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public AccountHistory()
        {

        }

        /// <summary>
        /// The implicit values are TransAction = 0, Position = 1 and Orders = 2. Reordering the
        /// members would change what existing integer values mean.
        /// </summary>
        public enum Types
        {
            TransAction,
            Position,
            Orders

        }
    }

    /// <summary>
    /// Holds the "AccountRef" and "ClientRef" arrays. Either array stays null when its key is
    /// absent or null in the reply.
    /// </summary>
    public class AccountReflection
    {
        [JsonProperty("AccountRef")]
        public string[] AccountRef
        {
            get { return accountRef; }
            set
            {
                accountRef = value;
            }
        }

        private string[] accountRef;

        [JsonProperty("ClientRef")]
        public string[] ClientRef
        {
            get { return clientRef; }
            set
            {

                clientRef = value;
            }
        }

        private string[] clientRef;
    }
    /// <summary>
    /// Holds the top-level "d" value as one string. Any structure inside it stays unparsed text
    /// until a caller decodes it.
    /// </summary>
    public class AccountSummary
    {
        [JsonProperty("d")]
        public string SummaryData
        {
            get { return summaryData; }
            set
            {
                summaryData = value;
            }
        }

        private string summaryData;
    }

    internal static class Converter
    {
        /// <summary>
        /// With NullValueHandling.Ignore, serialization omits members whose value is null.
        /// Deserialization skips JSON nulls, so the target keeps whatever value it already had.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
        };

    }
    public partial class Alert : INotifyPropertyChanged, INotifyCollectionChanged
    {
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;

            }
        }

        private bool enabled;

        public long AlertId
        {
            get { return id; }
            set
            {
                id = value;

            }
        }

        private long id;

        /// <summary>
        /// Only calls ToString on the event args and discards the result, so it changes no state.
        /// </summary>
        private void MWSymbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            e.ToString();
        }

        private MWSymbol mWSymbol;

        /// <summary>
        /// A string identifier with no JsonProperty, so it binds by the name "SymbolID".
        /// </summary>
        public string SymbolID
        {
            get { return SymId; }
            set
            {

                SymId = value;
            }
        }

        private string SymId;

        /// <summary>
        /// Raises PropertyChanged("CurrentPrice") on every assignment, even when the new value
        /// equals the old one, so each price push reaches bound views.
        /// </summary>
        public string CurrentPrice
        {
            get { return _CurrentPrice; }
            set
            {
                _CurrentPrice = value;
                OnPropertyChanged();
            }
        }

        private string _CurrentPrice;

        /// <summary>
        /// Raises PropertyChanged("PriceColor") on every set, in the same way as CurrentPrice.
        /// </summary>
        public Color PriceColor
        {
            get { return _PriceColor; }
            set
            {
                _PriceColor = value;
                OnPropertyChanged();
            }
        }

        private Color _PriceColor;

        public string SymbolName
        {
            get { return symbolName; }
            set
            {
                symbolName = value;

            }
        }

        private string symbolName;

        /// <summary>
        /// Condition and ConditionDescription are stored independently. Setting one does not update
        /// the other.
        /// </summary>
        public int Condition
        {
            get { return condition; }
            set
            {
                condition = value;

            }
        }

        private int condition;

        private string condDesc;

        public string ConditionDescription
        {
            get
            {
                return condDesc;
            }
            set
            {
                condDesc = value;
            }
        }
        public decimal Value
        {
            set
            {
            }
        }

        public int Type
        {
            get { return type; }
            set
            {
                type = value;

            }
        }

        private int type;

        public string HitTime
        {
            get { return hitTime; }
            set
            {
                hitTime = value;

            }
        }

        /// <summary>
        /// Returns the text before the first space of hitTime. For example, "x y" gives "x", a
        /// string with no space is returned whole, and a null hitTime gives null. The property is
        /// read-only, so JSON can only write it out, not fill it.
        /// </summary>
        public string HitDate
        {
            get
            {
                return hitTime?.Split(' ')[0];
            }
        }
        private string hitTime;

        /// <summary>
        /// A plain flag whose setter does not raise PropertyChanged, unlike CurrentPrice and
        /// PriceColor.
        /// </summary>
        public bool AlertHit
        {
            get { return _ALertHit; }
            set
            {
                _ALertHit = value;

            }
        }

        private bool _ALertHit;

        public string HitPrice
        {
            get { return hitPrice; }
            set
            {
                hitPrice = value;

            }
        }

        private string hitPrice;
        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

    }
    /// <summary>
    /// The same single-key "d" wrapper shape as AccountSummary, kept as a separate type.
    /// </summary>
    public class OneParamResponse
    {
        [JsonProperty("d")]
        public string D
        {
            get { return d; }
            set
            {

                d = value;
            }
        }

        private string d;
    }

    /// <summary>
    /// One OHLC bar read from keys such as "SymID" and "OpenPrice". The prices are doubles, Volume
    /// is a long, and CandleDate stays a string that callers must parse themselves.
    /// </summary>
    public class ChartCandle
    {
        [Newtonsoft.Json.JsonProperty("SymID")]
        public long SymId
        {
            get { return symId; }
            set
            {
                symId = value;
            }
        }

        private long symId;

        [Newtonsoft.Json.JsonProperty("OpenPrice")]
        public double OpenPrice
        {
            get { return openPrice; }
            set
            {
                openPrice = value;
            }
        }

        private double openPrice;

        [Newtonsoft.Json.JsonProperty("HighPrice")]
        public double HighPrice
        {
            get { return highPrice; }
            set
            {

                highPrice = value;
            }
        }

        private double highPrice;

        [Newtonsoft.Json.JsonProperty("LowPrice")]
        public double LowPrice
        {
            get { return lowPrice; }
            set
            {
                lowPrice = value;
            }
        }

        private double lowPrice;

        [Newtonsoft.Json.JsonProperty("ClosePrice")]
        public double ClosePrice
        {
            get { return closePrice; }
            set
            {
                closePrice = value;
            }
        }

        private double closePrice;

        [Newtonsoft.Json.JsonProperty("Volume")]
        public long Volume
        {
            get { return volume; }
            set
            {
                volume = value;
            }
        }

        private long volume;

        [Newtonsoft.Json.JsonProperty("CandleSym")]
        public string CandleSym
        {
            get { return candleSym; }
            set
            {
                candleSym = value;
            }
        }

        private string candleSym;

        [Newtonsoft.Json.JsonProperty("CandleDate")]
        public string CandleDate
        {
            get { return candleDate; }
            set
            {
                candleDate = value;
            }
        }

        private string candleDate;
    }

    /// <summary>
    /// Has the same members and JSON keys as ChartCandle but no shared base type. Converting
    /// between the two means copying each member one by one.
    /// </summary>
    public class ChartScrollData
    {
        [Newtonsoft.Json.JsonProperty("SymID")]
        public long SymId
        {
            get { return symId; }
            set
            {
                symId = value;
            }
        }

        private long symId;

        [Newtonsoft.Json.JsonProperty("OpenPrice")]
        public double OpenPrice
        {
            get { return openPrice; }
            set
            {
                openPrice = value;
            }
        }

        private double openPrice;

        [Newtonsoft.Json.JsonProperty("HighPrice")]
        public double HighPrice
        {
            get { return highPrice; }
            set
            {
                highPrice = value;
            }
        }

        private double highPrice;

        [Newtonsoft.Json.JsonProperty("LowPrice")]
        public double LowPrice
        {
            get { return lowPrice; }
            set
            {

                lowPrice = value;
            }
        }

        private double lowPrice;

        [Newtonsoft.Json.JsonProperty("ClosePrice")]
        public double ClosePrice
        {
            get { return closePrice; }
            set
            {
                closePrice = value;
            }
        }

        private double closePrice;

        [Newtonsoft.Json.JsonProperty("Volume")]
        public long Volume
        {
            get { return volume; }
            set
            {

                volume = value;
            }
        }

        private long volume;

        [Newtonsoft.Json.JsonProperty("CandleSym")]
        public string CandleSym
        {
            get { return candleSym; }
            set
            {
                candleSym = value;
            }
        }

        private string candleSym;

        [Newtonsoft.Json.JsonProperty("CandleDate")]
        public string CandleDate
        {
            get { return candleDate; }
            set
            {
                candleDate = value;
            }
        }

        private string candleDate;
    }
}
