/*
 * Keeps the app's shared session state in one object that raises PropertyChanged when its values
 * are replaced: gateway and handshake values, the current selections, report filters, and the
 * collections of accounts, symbols, positions, orders, mails, alerts and news. SetSymbolsBuffer
 * merges an incoming symbol list into SymbolsBuffer, a map keyed by symbol ID. UpdatePositions
 * reads quotes from that map to recompute price, profit and margin for the open positions and the
 * report positions. UpdatePendingOrders also uses the map, to fill conversion rates and to drop
 * pending orders whose expiry time has passed. A position or order whose symbol ID is not yet in
 * SymbolsBuffer keeps its stored values, so symbols have to be merged before these passes can
 * change anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using GarmeNix.Models;
using GarmeNix.Models.Responses;
using GarmeNix.Quotes;
using GarmeNix.Responses;
using GarmeNix.Services;

namespace GarmeNix
{
    public partial class Buffers : INotifyPropertyChanged
    {
        //This is the time difference between the server time and GMT
        private double _GmtOffset;
        /// <summary>
        /// Like the other scalar properties with an internal setter, only code in this assembly can
        /// assign it. Each assignment raises PropertyChanged, even when the new value equals the
        /// old one, and CallerMemberName supplies "GmtOffset" as the property name.
        /// </summary>
        public double GmtOffset
        {
            get { return _GmtOffset; }
            internal set
            {
                _GmtOffset = value;
                OnPropertyChanged();
            }
        }

        //The current global step, received by the handshake response
        private long _GWStep;
        /// <summary>
        /// The value is stored exactly as assigned. Nothing in this class reads or advances it.
        /// </summary>
        public long GWStep
        {
            get { return _GWStep; }
            internal set
            {
                _GWStep = value;
                OnPropertyChanged();
            }
        }

        //Tell if the user has accpeted the terms and condition
        private bool _TermsAccepted;
        public bool TermsAccepted
        {
            get { return _TermsAccepted; }
            internal set
            {
                _TermsAccepted = value;
                OnPropertyChanged();
            }
        }

        //Actual selected account from the portfolio page
        private long _SelectedAccount;
        /// <summary>
        /// The setter changes only this number. CurrentAccount and SelectedAccountChanged are
        /// separate properties, and callers set each of them on its own.
        /// </summary>
        public long SelectedAccount
        {
            get { return _SelectedAccount; }
            internal set
            {
                _SelectedAccount = value;
                OnPropertyChanged();
            }
        }

        //The selected client in the portfolio page
        private long _SelectedClient;
        public long SelectedClient
        {
            get { return _SelectedClient; }
            internal set
            {
                _SelectedClient = value;
                OnPropertyChanged();
            }
        }

        //The date and time of the gateway session, received by the handshake response
        private string _LastTickTime;
        /// <summary>
        /// The time is held as text and is never parsed here, so it is compared or displayed in
        /// whatever format the caller stored.
        /// </summary>
        public string LastTickTime
        {
            get { return _LastTickTime; }
            internal set
            {
                _LastTickTime = value;
                OnPropertyChanged();
            }
        }

        //Fetches the current selected account from the list
        private Account _CurrentAccount;
        public Account CurrentAccount
        {
            get { return _CurrentAccount; }
            internal set
            {
                _CurrentAccount = value;
                OnPropertyChanged();
            }
        }

        //Tells if the news are enabled for the current gateway
        private bool _EnableNews;
        public bool EnableNews
        {
            get { return _EnableNews; }
            internal set
            {
                _EnableNews = value;
                OnPropertyChanged();
            }
        }

        //Tells if the gateway is a read only gateway
        private bool _ReadOnly;
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            internal set
            {
                _ReadOnly = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This is a plain public field, so any code can read or write it, and changing it raises
        /// no PropertyChanged.
        /// </summary>
        public bool isLoadingAccount = false;

        //Tells if the app is currently sending a fix request
        private bool _isFixing;
        public bool isFixing
        {
            get { return _isFixing; }
            internal set
            {
                _isFixing = value;
                OnPropertyChanged();
            }
        }

        //Tells that the actual selected account has been changed in the portfolio page
        private bool _SelectedAccountChanged;
        public bool SelectedAccountChanged
        {
            get { return _SelectedAccountChanged; }
            internal set
            {
                _SelectedAccountChanged = value;
                OnPropertyChanged();
            }
        }

        //Selected from date for the report
        private string _ReportFromDate;
        public string ReportFromDate
        {
            get { return _ReportFromDate; }
            internal set
            {
                _ReportFromDate = value;
                OnPropertyChanged();
            }
        }

        //Selected To date for the report
        private string _ReportTODate;
        public string ReportTODate
        {
            get { return _ReportTODate; }
            internal set
            {
                _ReportTODate = value;
                OnPropertyChanged();
            }
        }

        //Selected account for the report
        private string _ReportSelectedAccount;
        public string ReportSelectedAccount
        {
            get { return _ReportSelectedAccount; }
            internal set
            {
                _ReportSelectedAccount = value;
                OnPropertyChanged();
            }
        }

        //Selected Order for the the delivery
        private FixedOrder _DeliveryFixedOrder;
        public FixedOrder DeliveryFixedOrder
        {
            get { return _DeliveryFixedOrder; }
            internal set
            {
                _DeliveryFixedOrder = value;
                OnPropertyChanged();
            }
        }

        //Selected Order for the the delivery
        private OpenPosition _DeliveryOrder;
        public OpenPosition DeliveryOrder
        {
            get { return _DeliveryOrder; }
            internal set
            {
                _DeliveryOrder = value;
                OnPropertyChanged();
            }
        }

        //Collection of fetched accounts
        private ObservableCollection<Account> _AccountsBuffer = new ObservableCollection<Account>();
        /// <summary>
        /// The property has a setter and no getter. Outside code can replace the collection but
        /// cannot read it through this property; reads inside the class go through the field.
        /// Passing the same instance again is caught by the reference check and raises nothing.
        /// </summary>
        public ObservableCollection<Account> AccountsBuffer
        {
            set
            {
                if (_AccountsBuffer == value) return;
                _AccountsBuffer = value;
                OnPropertyChanged("AccountsBuffer");
            }
        }

        //Collection of fetched symbols
        private ObservableDictionary<long, MWSymbol> _SymbolsBuffer = new ObservableDictionary<long, MWSymbol>();
        /// <summary>
        /// SetSymbolsBuffer merges into this map, and both update passes look prices up in it by
        /// SymbID. Adding or changing entries through its indexer does not go through this setter,
        /// so this property's PropertyChanged is not raised for those changes.
        /// </summary>
        public ObservableDictionary<long, MWSymbol> SymbolsBuffer
        {
            get { return _SymbolsBuffer; }
            set
            {
                if (_SymbolsBuffer == value) return;
                _SymbolsBuffer = value;
                OnPropertyChanged("SymbolsBuffer");
            }
        }

        //Collection of fetched privileges
        private ObservableDictionary<string, string> _PrivsBuffer = new ObservableDictionary<string, string>();

        public ObservableDictionary<string, string> PrivsBuffer
        {
            set
            {
                if (_PrivsBuffer == value) return;
                _PrivsBuffer = value;
                OnPropertyChanged("PrivsBuffer");
            }
        }

        //Collection of fetched positions
        private ObservableCollection<OpenPosition> _PositionsBuffer = new ObservableCollection<OpenPosition>();

        /// <summary>
        /// The constructor subscribes to the instance that exists at construction. If a new
        /// collection is assigned here, that handler stays attached to the old instance and is not
        /// moved to the new one.
        /// </summary>
        public ObservableCollection<OpenPosition> PositionsBuffer
        {
            get { return _PositionsBuffer; }
            set
            {
                if (_PositionsBuffer == value) return;
                _PositionsBuffer = value;
                OnPropertyChanged("PositionsBuffer");
            }
        }

        //Collection of fetched dilovery orders
        private ObservableCollection<DeliveryItem> _DeliveryItems = new ObservableCollection<DeliveryItem>();

        public ObservableCollection<DeliveryItem> DeliveryItems
        {
            set
            {
                if (_DeliveryItems == value) return;
                _DeliveryItems = value;
                OnPropertyChanged("DeliveryItems");
            }
        }

        //Collection of inversed positions
        private List<long> _InversePositions = null;
        /// <summary>
        /// There is no equality check, so every assignment notifies, including assigning the same
        /// list again. The field starts as null. UpdatePositions treats null as an empty list, so
        /// every position keeps an operator of 1.
        /// </summary>
        public List<long> InversePositions
        {
            set
            {
                _InversePositions = value;
                OnPropertyChanged("InversePositions");
            }
        }

        //Collection of fetched closed positions
        private ObservableCollection<OpenPosition> _NetTradeBuffer = new ObservableCollection<OpenPosition>() { };
        public ObservableCollection<OpenPosition> NetTradeBuffer
        {
            get { return _NetTradeBuffer; }
            set
            {
                if (_NetTradeBuffer == value) return;
                _NetTradeBuffer = value;
                OnPropertyChanged("NetTradeBuffer");
            }
        }

        //Collection of fetched pending orders
        private ObservableCollection<PendingOrder> _PendingOrdersBuffer = new ObservableCollection<PendingOrder>();
        /// <summary>
        /// Unlike most collection setters here, this one has no reference check and raises
        /// PropertyChanged on every assignment. UpdatePendingOrders removes expired entries from
        /// whichever instance is current when it runs.
        /// </summary>
        public ObservableCollection<PendingOrder> PendingOrdersBuffer
        {
            get { return _PendingOrdersBuffer; }
            set
            {
                _PendingOrdersBuffer = value;
                OnPropertyChanged();
            }
        }

        //Collection of available account report
        private List<Account> _StatementReportAccounts = new List<Account>();
        /// <summary>
        /// This is a List rather than an observable collection. Adding or removing accounts raises
        /// no notification; only replacing the whole list through the internal setter does.
        /// </summary>
        public List<Account> StatementReportAccounts
        {
            get { return _StatementReportAccounts; }
            internal set
            {
                _StatementReportAccounts = value;

                OnPropertyChanged();
            }
        }

        //Collection of mails providers
        private ObservableCollection<Provider> _ProvidersBuffer = new ObservableCollection<Provider>() { };

        public ObservableCollection<Provider> ProvidersBuffer
        {
            set
            {
                if (_ProvidersBuffer == value) return;
                _ProvidersBuffer = value;
                OnPropertyChanged("ProvidersBuffer");
            }
        }

        //Collection of fetched fixed orders
        private ObservableCollection<FixedOrder> _FixedOrdersBuffer = new ObservableCollection<FixedOrder>();
        public ObservableCollection<FixedOrder> FixedOrdersBuffer
        {
            set
            {
                if (_FixedOrdersBuffer == value) return;
                _FixedOrdersBuffer = value;
                OnPropertyChanged("FixedOrdersBuffer");
            }
        }

        //Collection of history cash flow operations
        private ObservableCollection<AccountHistory> _HistoryBuffer = new ObservableCollection<AccountHistory>() { };

        /// <summary>
        /// The property is read-only and the field is never reassigned in this class. Anything that
        /// subscribes to this collection's own change events therefore stays attached for the
        /// lifetime of this object.
        /// </summary>
        public ObservableCollection<AccountHistory> HistoryBuffer
        {
            get { return _HistoryBuffer; }
        }

        //Collection of history orders
        private ObservableCollection<AccountHistory> _HistoryAnalyticsBuffer = new ObservableCollection<AccountHistory>() { };
        public ObservableCollection<AccountHistory> HistoryAnalyticsBuffer
        {
            set
            {
                if (_HistoryAnalyticsBuffer == value) return;
                _HistoryAnalyticsBuffer = value;
                OnPropertyChanged("HistoryAnalyticsBuffer");
            }
        }

        //Collection of mails
        private ObservableCollection<Mail> _MailsBuffers = new ObservableCollection<Mail>() { };
        public ObservableCollection<Mail> MailsBuffers
        {
            get { return _MailsBuffers; }
            set
            {
                if (_MailsBuffers == value) return;
                _MailsBuffers = value;
                OnPropertyChanged("MailsBuffers");
            }
        }

        //Collection of alerts
        private ObservableCollection<Alert> _AlertsBuffers = new ObservableCollection<Alert>() { };

        public ObservableCollection<Alert> AlertsBuffers
        {
            get { return _AlertsBuffers; }
            set
            {
                if (_AlertsBuffers == value) return;
                _AlertsBuffers = value;
                OnPropertyChanged("AlertsBuffers");
            }
        }

        //Collection of news
        private ObservableCollection<News> _NewsBuffer = new ObservableCollection<News>() { };

        public ObservableCollection<News> NewsBuffer
        {
            get { return _NewsBuffer; }
            set
            {
                if (_NewsBuffer == value) return;
                _NewsBuffer = value;
                OnPropertyChanged("NewsBuffer");
            }
        }

        //Collection of departements for the mail section
        private ObservableCollection<Departement> _DepartmentsBuffer = new ObservableCollection<Departement>() { };

        public ObservableCollection<Departement> DepartmentsBuffer
        {
            set
            {
                if (_DepartmentsBuffer == value) return;
                _DepartmentsBuffer = value;
                OnPropertyChanged("DepartmentsBuffer");
            }
        }

        //Collection of positions for the Report
        private ObservableCollection<OpenPosition> _StatementPositionsBuffer = new ObservableCollection<OpenPosition>();

        public ObservableCollection<OpenPosition> StatementPositionsBuffer
        {
            get { return _StatementPositionsBuffer; }
            set
            {
                if (_StatementPositionsBuffer == value) return;
                _StatementPositionsBuffer = value;
                OnPropertyChanged("StatementPositionsBuffer");
            }
        }

        //Collection of cash flow history operations for the Report
        private ObservableCollection<AccountHistory> _StatementTransBuffer = new ObservableCollection<AccountHistory>();

        public ObservableCollection<AccountHistory> StatementTransBuffer
        {
            set
            {
                if (_StatementTransBuffer == value) return;
                _StatementTransBuffer = value;
                OnPropertyChanged("StatementTransBuffer");
            }
        }

        //Collection of summaries for the Report
        private ObservableDictionary<long, StatementReport> _StatementReports = new ObservableDictionary<long, StatementReport>();
        public ObservableDictionary<long, StatementReport> StatementReports
        {
            set
            {
                if (_StatementReports == value) return;
                _StatementReports = value;
                OnPropertyChanged("StatementReports");
            }
        }

        //Tells if the report was with cancelled orders
        private bool _ReportWithCancelledOrders;
        /// <summary>
        /// The value defaults to false. As with the other internal setters, writing the same value
        /// again still notifies.
        /// </summary>
        public bool ReportWithCancelledOrders
        {
            get { return _ReportWithCancelledOrders; }
            internal set
            {
                _ReportWithCancelledOrders = value;
                OnPropertyChanged();
            }
        }

        //Current step, used to retreive more data the the gateway
        private int _ComplementStep = 0;
        /// <summary>
        /// The value starts at 0, and the setter accepts any int, including negative values.
        /// </summary>
        public int ComplementStep
        {
            get { return _ComplementStep; }
            internal set
            {
                _ComplementStep = value;
                OnPropertyChanged();
            }
        }

        //Actual report account
        private Account _ReportAccount;
        public Account ReportAccount
        {
            get { return _ReportAccount; }
            internal set
            {
                _ReportAccount = value;
                OnPropertyChanged();
            }
        }

        //Page that contains the report grid
        private Views.GridPage _ReportsPage;
        public Views.GridPage ReportsPage
        {
            get { return _ReportsPage; }
            internal set
            {
                _ReportsPage = value;
                OnPropertyChanged();
            }
        }

        //Collection of amount units in the case of MT4
        private List<Unit> _AmountUnitsBuffer = null;
        /// <summary>
        /// The list starts as null, and the setter skips notification when it receives the same
        /// list instance.
        /// </summary>
        public List<Unit> AmountUnitsBuffer
        {
            set
            {
                if (_AmountUnitsBuffer == value) return;
                _AmountUnitsBuffer = value;
                OnPropertyChanged("AmountUnitsBuffer");
            }
        }

        /// <summary>
        /// GlobalsBuffer and StatementReportSummary are plain public fields. They are null until
        /// assigned, and changing them raises no PropertyChanged.
        /// </summary>
        public Responses.Globals GlobalsBuffer = null;
        public Models.Summary StatementReportSummary = null;

        //account summary for the portfolio
        private Models.Summary _AccountSummary;
        /// <summary>
        /// The setter compares references, so assigning the same Summary instance raises nothing,
        /// while any other instance, including a null after a value, notifies.
        /// </summary>
        public Models.Summary AccountSummary
        {
            set
            {
                if (_AccountSummary == value) return;
                _AccountSummary = value;
                OnPropertyChanged("AccountSummary");
            }
        }

        //Contains the last received tick time
        private string _oldtick;
        public string oldtick
        {
            get { return _oldtick; }
            internal set
            {
                _oldtick = value;
                OnPropertyChanged();
            }
        }

        //Contains the last received shake message time
        private DateTime _LastShakeMsgTime;
        /// <summary>
        /// A DateTime defaults to DateTime.MinValue, so this holds MinValue until a handshake time
        /// is first assigned.
        /// </summary>
        public DateTime LastShakeMsgTime
        {
            get { return _LastShakeMsgTime; }
            internal set
            {
                _LastShakeMsgTime = value;
                OnPropertyChanged();
            }
        }


        //Tells if the handshake response has been received
        private bool _Handeshakerecieved;
        /// <summary>
        /// The flag defaults to false, and every assignment notifies, even when true is assigned
        /// twice.
        /// </summary>
        public bool Handeshakerecieved
        {
            get { return _Handeshakerecieved; }
            internal set
            {
                _Handeshakerecieved = value;
                OnPropertyChanged();
            }
        }

        //Tells if the chart was opened from the period button
        private bool _fromPeriod;
        /// <summary>
        /// The setter compares the bool by value, so writing the current value raises nothing. The
        /// scalar properties with internal setters above notify on every write instead.
        /// </summary>
        public bool fromPeriod
        {
            set
            {
                if (_fromPeriod == value) return;
                _fromPeriod = value;
                OnPropertyChanged("fromPeriod");
            }
        }

        //The precedent chart json data received
        private string _prevData;
        /// <summary>
        /// The == operator on strings compares text, so assigning equal text raises nothing. The
        /// same applies to resolution and chartData below.
        /// </summary>
        public string prevData
        {
            set
            {
                if (_prevData == value) return;
                _prevData = value;
                OnPropertyChanged("prevData");
            }
        }

        //The resolution model from the file Landscape.cs
        private string _resolution;
        public string resolution
        {
            set
            {
                if (_resolution == value) return;
                _resolution = value;
                OnPropertyChanged("resolution");
            }
        }


        //The chart data model from the file Landscape.cs
        private string _chartData;
        public string chartData
        {
            set
            {
                if (_chartData == value) return;
                _chartData = value;
                OnPropertyChanged("chartData");
            }
        }

        /// <summary>
        /// The constructor reads each collection through its getter and attaches a handler to that
        /// exact instance. A collection later replaced through its setter keeps the old
        /// subscription, and the new instance has none. NoInlining keeps this method, like the
        /// others marked with it, as its own frame in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Buffers()
        {
            MailsBuffers.CollectionChanged += MailsBuffers_CollectionChanged;
            NewsBuffer.CollectionChanged += NewsBuffer_CollectionChanged;
            AlertsBuffers.CollectionChanged += AlertsBuffers_CollectionChanged;
            NetTradeBuffer.CollectionChanged += NetTradeBuffer_CollectionChanged;
            PendingOrdersBuffer.CollectionChanged += PendingOrdersBuffer_CollectionChanged;
            PositionsBuffer.CollectionChanged += PositionsBuffers_CollectionChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MailsBuffers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewsBuffer_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlertsBuffers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NetTradeBuffer_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PendingOrdersBuffer_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PositionsBuffers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        //Called to set positions based on the symbol iD to receive streaming quote
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSymbolsBuffer(List<MWSymbol> symbols, bool updateChart = false)
        {
            // The incoming list is first copied into a separate map keyed by ID. The loop that
            // fills it sits outside the try block, so an exception raised by Add, for example on a
            // repeated ID, escapes to the caller instead of being logged.
            ObservableDictionary<long, MWSymbol> newOne = new ObservableDictionary<long, MWSymbol>();

            foreach (MWSymbol sym in symbols)
                newOne.Add(sym.ID, sym);

            try
            {
                // Each incoming symbol is merged into the live map. Symbol IDs that are missing
                // from the incoming list are left in SymbolsBuffer and never removed here.
                foreach (var symbol in newOne)
                {
                    if (SymbolsBuffer.ContainsKey(symbol.Key))
                    {
                        // For a known ID, the existing MWSymbol object is kept and only its Plus
                        // value is overwritten. Its other fields, including Quote, stay as they
                        // were, and any code already holding that object still sees the same
                        // instance.
                        SymbolsBuffer[symbol.Key].Plus = symbol.Value.Plus;
                    }
                    else
                    {
                        // An ID not yet present is inserted with the incoming object itself.
                        SymbolsBuffer[symbol.Key] = symbol.Value;
                    }
                }

                SymbolsBuffer = SymbolsBuffer;
            }
            catch (Exception ex)
            {
                // An exception raised during the merge is not rethrown. Its message and stack
                // trace are handed to a new SecureStorage instance under the key SetSymbolsBuffer,
                // and entries merged before the failure stay in the map.
                SecureStorage secureStorage = new SecureStorage();
                secureStorage.Add("SetSymbolsBuffer", ex.Message + ex.StackTrace);
            }
        }

        //Event for the PropertyChanged, fired when the data has been updated
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When a setter calls this without an argument, CallerMemberName fills in the setter's
        /// property name. The collection setters pass the name explicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the event is null, and the call does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// UpdatePositions runs the same recomputation over PositionsBuffer and then over
        /// StatementPositionsBuffer. It starts from each position's stored values, replaces the
        /// price with the live quote, fills any missing conversion rates, and derives profit and
        /// margin from those. The updated position is then handed to EditPosition, or to
        /// EditStatementPositions for the report positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePositions()
        {
            for (int i = 0; i < PositionsBuffer.Count; i++)
            {
                // The operator is -1 when the order number appears in the inverse list and 1
                // otherwise. This flips the sign of the profit, for example from 5.0 to -5.0.
                int Operator = 1;
                if (_InversePositions != null && _InversePositions.Contains(PositionsBuffer[i].OrderNbr))
                {
                    Operator = -1;
                }

                // Before the lookup, the current fields are reset to the stored Profit, Margin and
                // Price. A position whose symbol is not in the map therefore shows its stored
                // values.
                PositionsBuffer[i].CurrentProfit = PositionsBuffer[i].Profit;
                PositionsBuffer[i].currentMargin = PositionsBuffer[i].Margin;
                PositionsBuffer[i].currentPrice = PositionsBuffer[i].Price;

                // When the symbol is unknown, the rest of the body is skipped, including the
                // EditPosition call.
                if (!SymbolsBuffer.ContainsKey(PositionsBuffer[i].SymbID)) continue;
                PositionsBuffer[i].currentPrice = SymbolsBuffer[PositionsBuffer[i].SymbID].Quote;

                // A rate that is null or exactly 0 counts as missing and is passed to
                // VertexMobileTools together with the symbol map and the inverse list. The open
                // conversion rate below is handled with the same ComputeConversionRate call.
                if (PositionsBuffer[i].CloseConversionRate == null || PositionsBuffer[i].CloseConversionRate == 0)
                {
                    VertexMobileTools.ComputeConversionRate(PositionsBuffer[i], SymbolsBuffer, PositionsBuffer[i].SymbID,
                        _InversePositions);
                }
                if (PositionsBuffer[i].OpenConversionRate == null || PositionsBuffer[i].OpenConversionRate == 0)
                {
                    VertexMobileTools.ComputeConversionRate(PositionsBuffer[i], SymbolsBuffer, PositionsBuffer[i].SymbID, _InversePositions);
                }
                // The two margin rates are checked the same way: the close margin rate goes to
                // ComputeMarginCloseConversionRate, and the open margin rate goes to
                // ComputeMarginRate.
                if (PositionsBuffer[i].CloseMarginConversionRate == null ||
                    PositionsBuffer[i].CloseMarginConversionRate == 0)
                {
                    VertexMobileTools.ComputeMarginCloseConversionRate(PositionsBuffer[i], SymbolsBuffer,
                        PositionsBuffer[i].SymbID, _InversePositions);
                }
                if (PositionsBuffer[i].OpenMarginConversionRate == null ||
                    PositionsBuffer[i].OpenMarginConversionRate == 0)
                {
                    VertexMobileTools.ComputeMarginRate(PositionsBuffer[i], SymbolsBuffer, PositionsBuffer[i].SymbID, _InversePositions);
                }

                // A null rate defaults to 1. A rate that is still 0 after the call gives zero
                // profit. For example, an operator of 1, a rate of 1, an open price of 1.1000, a
                // quote of 1.1050 and a quantity of 1000 give a profit of about 5.0. The explicit
                // double cast is needed because Quantity is nullable, which makes the product
                // nullable.
                double conversionRate = PositionsBuffer[i].CloseConversionRate.GetValueOrDefault(1);
                if (PositionsBuffer[i].Quantity != null)
                {
                    PositionsBuffer[i].CurrentProfit =
                        (Double) (Operator * conversionRate * (PositionsBuffer[i].currentPrice - PositionsBuffer[i].Price) * PositionsBuffer[i].Quantity);
                    // Profit is overwritten with the live value as well. The reset at the start of
                    // the next pass therefore copies this latest figure rather than the value the
                    // position was first loaded with. Price, the open price, is never changed.
                    PositionsBuffer[i].Profit =
                        (Double)
                            (Operator * conversionRate * (PositionsBuffer[i].currentPrice - PositionsBuffer[i].Price) * PositionsBuffer[i].Quantity);
                }
                // Margin is the close margin conversion rate (1 when null) times the live price,
                // the quantity and CloseMarginRate. For example, 1 × 1.1050 × 1000 × 0.01 gives
                // 11.05.
                double conversionRate2 = PositionsBuffer[i].CloseMarginConversionRate.GetValueOrDefault(1);
                if (PositionsBuffer[i].Quantity != null)
                {
                    PositionsBuffer[i].currentMargin = conversionRate2 * PositionsBuffer[i].currentPrice *
                                                       (Double) PositionsBuffer[i].Quantity *
                                                       (Double) PositionsBuffer[i].CloseMarginRate;
                    PositionsBuffer[i].Margin = conversionRate2 * PositionsBuffer[i].currentPrice *
                                                (Double)PositionsBuffer[i].Quantity * (Double)PositionsBuffer[i].CloseMarginRate;
                }

                EditPosition(PositionsBuffer[i]);

            }

            // The report positions go through the same steps as the open positions, and they use
            // the same inverse list and symbol map.
            for (int i = 0; i < StatementPositionsBuffer.Count; i++)
            {
                int Operator = 1;
                if (_InversePositions != null && _InversePositions.Contains(StatementPositionsBuffer[i].OrderNbr))
                {
                    Operator = -1;
                }

                StatementPositionsBuffer[i].CurrentProfit = StatementPositionsBuffer[i].Profit;
                StatementPositionsBuffer[i].currentMargin = StatementPositionsBuffer[i].Margin;
                StatementPositionsBuffer[i].currentPrice = StatementPositionsBuffer[i].Price;

                // A report position whose symbol is missing keeps its stored values and is not
                // passed to EditStatementPositions.
                if (!SymbolsBuffer.ContainsKey(StatementPositionsBuffer[i].SymbID)) continue;
                StatementPositionsBuffer[i].currentPrice = SymbolsBuffer[StatementPositionsBuffer[i].SymbID].Quote;

                if (StatementPositionsBuffer[i].CloseConversionRate == null ||
                    StatementPositionsBuffer[i].CloseConversionRate == 0)
                {
                    VertexMobileTools.ComputeConversionRate(StatementPositionsBuffer[i], SymbolsBuffer, StatementPositionsBuffer[i].SymbID,
                        _InversePositions);
                }
                if (StatementPositionsBuffer[i].OpenConversionRate == null || StatementPositionsBuffer[i].OpenConversionRate == 0)
                {
                    VertexMobileTools.ComputeConversionRate(StatementPositionsBuffer[i], SymbolsBuffer, StatementPositionsBuffer[i].SymbID,
                        _InversePositions);
                }
                if (StatementPositionsBuffer[i].CloseMarginConversionRate == null ||
                    StatementPositionsBuffer[i].CloseMarginConversionRate == 0)
                {
                    VertexMobileTools.ComputeMarginCloseConversionRate(StatementPositionsBuffer[i], SymbolsBuffer,
                        StatementPositionsBuffer[i].SymbID, _InversePositions);
                }
                if (StatementPositionsBuffer[i].OpenMarginConversionRate == null ||
                    StatementPositionsBuffer[i].OpenMarginConversionRate == 0)
                {
                    VertexMobileTools.ComputeMarginRate(StatementPositionsBuffer[i], SymbolsBuffer, StatementPositionsBuffer[i].SymbID,
                        _InversePositions);
                }

                // This is the same formula as for open positions: operator × rate × (quote − open
                // price) × quantity, with a null rate counted as 1.
                double conversionRate = StatementPositionsBuffer[i].CloseConversionRate.GetValueOrDefault(1);
                if (StatementPositionsBuffer[i].Quantity != null)
                {
                    StatementPositionsBuffer[i].CurrentProfit =
                        (Double) (Operator * conversionRate *
                            (StatementPositionsBuffer[i].currentPrice - StatementPositionsBuffer[i].Price) *
                            StatementPositionsBuffer[i].Quantity);
                    StatementPositionsBuffer[i].Profit =
                        (Double) (Operator * conversionRate *
                            (StatementPositionsBuffer[i].currentPrice - StatementPositionsBuffer[i].Price) *
                            StatementPositionsBuffer[i].Quantity);

                    // In this loop the margin is computed inside the Quantity check, so a null
                    // quantity leaves both profit and margin at their stored values.
                    double conversionRate2 = StatementPositionsBuffer[i].CloseMarginConversionRate.GetValueOrDefault(1);
                    StatementPositionsBuffer[i].currentMargin = conversionRate2 *
                                                            StatementPositionsBuffer[i].currentPrice * 
                                                                (Double) StatementPositionsBuffer[i].Quantity *
                                                                (Double) StatementPositionsBuffer[i].CloseMarginRate;
                    StatementPositionsBuffer[i].Margin = conversionRate2 * 
                                                         StatementPositionsBuffer[i].currentPrice * 
                                                         (Double) StatementPositionsBuffer[i].Quantity *
                                                         (Double) StatementPositionsBuffer[i].CloseMarginRate;

                }

                // Each report position whose symbol was found is handed on after its profit and
                // margin have been recomputed.
                EditStatementPositions(StatementPositionsBuffer[i]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTickers()
        {
        }

        /// <summary>
        /// UpdatePendingOrders walks the pending orders and, for those whose symbol is known, fills
        /// conversion rates that are still zero. It then removes every order whose validity time is
        /// at or before the present moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePendingOrders()
        {
            // Any exception ends the pass silently through the empty catch. Orders already removed
            // stay removed, and the remaining ones are not checked on this pass.
            try
            {
                if (PendingOrdersBuffer.Count > 0)
                {
                    for (int i = 0; i < PendingOrdersBuffer.Count; i++)
                    {
                        // An order with symbol ID 0 skips both the rate fill and the expiry check,
                        // so this pass never removes it.
                        if (PendingOrdersBuffer[i].SymbID != 0)
                        {
                            // The cast to long drops the fraction, so this test passes for any
                            // rate whose whole part is 0, such as 0.85, as well as for 0 itself.
                            if (SymbolsBuffer.ContainsKey(PendingOrdersBuffer[i].SymbID) && (long) PendingOrdersBuffer[i].OpenConversionRate == 0)
                            {
                                VertexMobileTools.ComputeConversionRate(PendingOrdersBuffer[i], SymbolsBuffer,
                                    PendingOrdersBuffer[i].SymbID, _InversePositions);
                            }
                            // A close conversion rate that is zero in its whole part is passed to
                            // ComputeMarginCloseConversionRate, together with the symbol map and
                            // the inverse list.
                            if (SymbolsBuffer.ContainsKey(PendingOrdersBuffer[i].SymbID) && (long) PendingOrdersBuffer[i].CloseConversionRate == 0)
                            {
                                VertexMobileTools.ComputeMarginCloseConversionRate(PendingOrdersBuffer[i], SymbolsBuffer,
                                    PendingOrdersBuffer[i].SymbID, _InversePositions);
                            }

                            // The current time is read once for each order, and both sides are
                            // converted to UTC before they are compared. A DateTime of unspecified
                            // kind is treated as local time by ToUniversalTime.
                            DateTime now = DateTime.Now;
                            // An order is expired when its validity time is at or before now. A
                            // null validity time means the order never expires here.
                            if (PendingOrdersBuffer[i].ValDt != null && ((DateTime) PendingOrdersBuffer[i].ValDt).ToUniversalTime() <= now.ToUniversalTime())
                            {
                                // Removing the order raises CollectionChanged on the collection.
                                // The later items shift down by one, so the index is stepped back
                                // and the item now at this index is examined next. For example,
                                // with orders A, B and C, removing A at 0 sets i to -1, and the
                                // loop increment brings it back to 0, where B is checked.
                                PendingOrdersBuffer.Remove(PendingOrdersBuffer[i]);
                                i--;
                            }
                        }
                    }
                }
            }
            catch{ }
        }
    }
}
