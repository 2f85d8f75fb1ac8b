/*
 * Turns an account's trading history into chart series for an analytics screen, using KeyPair as
 * the shared label/value type for both filter entries and chart points. The constructor seeds two
 * placeholder filters, OnCallBack swaps them for the real ones through SetFilters, and assigning
 * SelectedFilter then runs LoadData. LoadData reads the _HistoryList entry for
 * CacheStore.SelectedAccount, so HistoryList and the selected account must be set before a filter
 * is picked. Each load builds a new pie series, and the symbol filter also builds a bar series.
 * Setters announce changes through a PropertyChanged event that ignores duplicate handlers, and
 * empty results or failures raise OnDataupdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNix.Helpers;
using System.Collections.ObjectModel;
using GarmeNix.Responses;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using static GarmeNix.Responses.Enums;
using GarmeNix.Services;
using VertexAPI.Connector;
using System.Collections.Specialized;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// A label/value pair for the filter list and chart points. Name is write-only and is read back
    /// through Description.
    /// </summary>
    public class KeyPair
    {
        string m_ID;
        string m_Name;
        double m_Value;
        /// <summary>
        /// LoadData compares a filter's ID with the CacheStore.AnalyticsFilterType values to pick a
        /// branch. Chart points leave it unset, and bar points have it set to null.
        /// </summary>
        public string ID { get => m_ID; set => m_ID = value; }
        public string Name { set => m_Name = value; }
        public string Description { get => m_Name; }
        /// <summary>
        /// The setter assigns only when the value differs. KeyPair raises no change notification,
        /// so a bound view is not told when Value changes later.
        /// </summary>
        public double Value
        {
            get => m_Value;
            set
            {
                if (m_Value != value)
                {
                    m_Value = value;
                }
            }
        }
    }
}

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// Chart data for the analytics screen. Picking a filter rebuilds PieChartSeries and, for the
    /// symbol filter, BarChartSeries from the selected account's history.
    /// </summary>
    public partial class VertexAnalyticsViewModel : BaseViewModel, INotifyPropertyChanged
    {

        /// <summary>
        /// Raised when there is nothing to chart or loading fails, to the subscribers there are
        /// (the analytics page attaches none).
        /// </summary>
        public event EventHandler OnDataupdate;

        /// <summary>
        /// The setter raises PropertyChanged only when a different collection instance is assigned.
        /// SetFilters clears and refills the existing instance, so views learn of those changes
        /// through the collection's own events instead.
        /// </summary>
        ObservableCollection<KeyPair> m_Filters;
        public ObservableCollection<KeyPair> Filters
        {
            get => m_Filters;
            set
            {
                if (m_Filters != value)
                {
                    m_Filters = value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// There is no getter, so nothing here reads the current selection back. The stored value
        /// is only used to detect a repeat assignment.
        /// </summary>
        KeyPair m_SelectedFilter;
        public KeyPair SelectedFilter
        {
            set
            {
                if (m_SelectedFilter != value)
                {
                    m_SelectedFilter = value;
                    OnPropertyChanged();
                    // Setting the selected filter triggers a load straight away. Setting the same
                    // instance again does nothing.
                    if (value != null)
                    {
                        LoadData(value);
                    }
                }
            }
        }

        /// <summary>
        /// Every LoadData branch assigns a newly built collection, so this raises PropertyChanged
        /// on each load that reaches one of the three filter branches.
        /// </summary>
        ObservableCollection<KeyPair> m_PieChartSeries;
        public ObservableCollection<KeyPair> PieChartSeries
        {
            get => m_PieChartSeries;
            set
            {
                if (m_PieChartSeries != value)
                {
                    m_PieChartSeries = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Only the symbol branch of LoadData sets this. The client and sector filters leave
        /// whatever bar points the last symbol load produced.
        /// </summary>
        ObservableCollection<KeyPair> m_BarChartSeries;
        public ObservableCollection<KeyPair> BarChartSeries
        {
            set
            {
                if (m_BarChartSeries != value)
                {
                    m_BarChartSeries = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// LoadData reads this public field directly. If it is still null when a filter is
        /// selected, the Where call throws and the catch in LoadData handles it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<GarmeNix.Responses.AccountHistory> _HistoryList;

        public ObservableCollection<AccountHistory> HistoryList
        {
            set
            {
                if (_HistoryList != value)
                {
                    _HistoryList = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set to true after a load that leaves the pie series empty. The setter raises
        /// PropertyChanged only when the flag actually changes.
        /// </summary>
        bool m_NoPieChartData;
        public bool NoPieChartData
        {
            set
            {
                if (m_NoPieChartData != value)
                {
                    m_NoPieChartData = value;
                    OnPropertyChanged();
                }
            }
        }
        bool notfirsttime = false;
        public long AccountID = 0;

        public VertexAnalyticsViewModel()
        {
            try
            {
                // Assigning through the setter raises PropertyChanged, but no handler can be
                // subscribed yet inside the constructor, so the call reaches no listener.
                Filters = new ObservableCollection<KeyPair>();
                {
                    // Placeholder filters with literal IDs that match no AnalyticsFilterType
                    // value. SetFilters replaces them on the first callback.
                    Filters.Add(new KeyPair() { ID = "Sector", Name = CacheStore.HasBeenTrumped ? "By Client" : "By Sector" });
                    Filters.Add(new KeyPair() { ID = "Symbol", Name = CacheStore.HasBeenTrumped ? "By Week" : "By Symbol" });
                };
            }
            catch (Exception ex)
            {
                // A failure while building the placeholders calls PIcontrol.IsBusy(false) and
                // reports through AnalyticsHelper, leaving Filters with whatever entries were
                // already added.
                PIcontrol.IsBusy(false);
                AnalyticsHelper.ReportErrorAsync("VertexAnalyticsViewModel",
                   ex.Message,
                    ex.StackTrace);
            }
        }
        /// <summary>
        /// Backing delegates for the two custom events below. Both start null, which the add
        /// accessors treat as having no handlers yet.
        /// </summary>
        PropertyChangedEventHandler propertyChanged;
        NotifyCollectionChangedEventHandler CollectionDataChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Ignores a handler that is already subscribed, so binding twice does not raise
                // the event twice.
                if (propertyChanged == null || !propertyChanged.GetInvocationList().Contains(value))
                    propertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChanged, value);
            }

            remove
            {
                // Delegate.Remove drops one occurrence of the handler. Because add never stores a
                // duplicate, one removal detaches it fully.
                propertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChanged, value);
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                // Uses the same duplicate check as PropertyChanged, applied to collection change
                // handlers.
                if (CollectionDataChanged == null || !CollectionDataChanged.GetInvocationList().Contains(value))
                    CollectionDataChanged = (NotifyCollectionChangedEventHandler)System.Delegate.Combine(CollectionDataChanged, value);
            }
            remove
            {
                CollectionDataChanged = (NotifyCollectionChangedEventHandler)System.Delegate.Remove(CollectionDataChanged, value);
            }
        }


        /// <summary>
        /// Invokes the stored handlers with this view model as sender. With no subscribers it does
        /// nothing.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            if (CollectionDataChanged != null)
            {
                CollectionDataChanged(this, changeAction);
            }

        }
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters call this with no
        /// argument. For example, the Filters setter raises "Filters".
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Rebuilds the filter list on callback. Any exception from SetFilters is caught and
        /// reported, so it never leaves this method.
        /// </summary>
        public override void OnCallBack()
        {
            try
            {
                SetFilters(); // Sets Filter Types
            }
            catch (Exception ex)
            {
                PIcontrol.IsBusy(false);
                AnalyticsHelper.ReportErrorAsync("VertexAnalyticsViewModel",
                   ex.Message,
                    ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds chart data for one filter. At most one branch runs, chosen by comparing the
        /// filter's ID with the CacheStore.AnalyticsFilterType values. An ID that matches none
        /// changes no series and raises nothing.
        /// </summary>
        public void LoadData(KeyPair _SelectedFilter)
        {
            try
            {
                // _HistoryList must be set before any filter is chosen. First() throws when the
                // selected account has no history, and the catch then raises OnDataupdate.
                List<AccountHistory> HistoryCollection = _HistoryList.Where(cr => cr.ID == CacheStore.SelectedAccount.ID).ToList();

                // When several history entries share the account ID, only the first in list order
                // is charted. A null CacheStore.SelectedAccount makes the query above throw and
                // ends in the same catch.
                AccountHistory SelectedHistory = HistoryCollection.First();

                // The second test stops a null filter ID from matching a null ByClient value,
                // because the branch needs ByClient to be non-null.
                if (_SelectedFilter.ID == CacheStore.AnalyticsFilterType.ByClient && CacheStore.AnalyticsFilterType.ByClient != null)
                {
                    ObservableCollection<KeyPair> EquitySplitGraph = new ObservableCollection<KeyPair>();
                    {
                        foreach (AccountHistoryClient History in SelectedHistory.Clients)
                        {
                            KeyPair Split = new KeyPair();
                            {
                                // ClientIndex must be a valid index into ClientFullNames. An
                                // out-of-range index throws, and the whole load falls to the
                                // catch.
                                Split.Name = SelectedHistory.ClientFullNames[History.ClientIndex];
                                // A client's slice is Profit plus CashMoney. Only positive totals
                                // are charted, since a pie cannot show a negative share. Slices
                                // are ordered largest first.
                                Split.Value = History.Profit + History.CashMoney;
                            }
                            // For example, Profit 50 with CashMoney -20 gives 30 and is charted,
                            // while Profit -40 with CashMoney 10 gives -30 and is left out.
                            if (Split.Value > 0)
                            {
                                EquitySplitGraph.Add(Split);
                            }
                        }
                    }
                    PieChartSeries = new ObservableCollection<KeyPair>(EquitySplitGraph.OrderByDescending(i => i.Value));
                    {
                        // The flag and the event both follow the sorted series. A history whose
                        // clients all total zero or less gives an empty pie and raises
                        // OnDataupdate.
                        NoPieChartData = PieChartSeries.Count == 0 ? true : false;
                        if (PieChartSeries.Count == 0)
                        {
                            OnDataupdate?.Invoke(this, EventArgs.Empty);
                        }
                    }
                }
                else
                if (_SelectedFilter.ID == CacheStore.AnalyticsFilterType.BySector && CacheStore.AnalyticsFilterType.BySector != null)
                {
                    // Copies each closed position with its symbol and sector names read from the
                    // history's name arrays. These copies feed the grouping below.
                    List<AccountHistoryPosition> PreEquitySplit = new List<AccountHistoryPosition>();
                    {
                        foreach (AccountHistoryPosition Position in SelectedHistory.Positions)
                        {
                            // Only closed positions count. SymbolIndex and SectorIndex index into
                            // the history's name arrays and must be in range.
                            if (Position.Status == PositionStatus.Closed)
                            {
                                AccountHistoryPosition EquitySplit = new AccountHistoryPosition();
                                {
                                    EquitySplit.Symbol = SelectedHistory.SymbolNames[Position.SymbolIndex];
                                    EquitySplit.Sector = SelectedHistory.SectorNames[Position.SectorIndex];
                                    EquitySplit.SymbolIndex = Position.SymbolIndex;
                                    EquitySplit.SectorIndex = Position.SectorIndex;
                                    EquitySplit.ClientIndex = Position.ClientIndex;
                                    EquitySplit.AssetType = Position.AssetType;
                                    EquitySplit.EntryPrice = Position.EntryPrice;
                                    EquitySplit.ClosePrice = Position.ClosePrice;
                                    EquitySplit.TakeProfit = Position.TakeProfit;
                                    EquitySplit.StopLoss = Position.StopLoss;
                                    EquitySplit.Profit = Position.Profit;
                                    EquitySplit.Size = Position.Size;
                                    EquitySplit.Badge = Position.Badge;
                                    EquitySplit.CreatedDate = Position.CreatedDate;
                                }
                                PreEquitySplit.Add(EquitySplit);
                            }
                        }
                    }

                    ObservableCollection<KeyPair> EquitySplitGraph = new ObservableCollection<KeyPair>();
                    {
                        // Sums profit by sector. For example, profits of 30 and -10 give 20.
                        // TotalEntry and TotalClose are computed but not used here.
                        foreach (var SplitObject in PreEquitySplit.GroupBy(test => test.Sector)
                                          .Select(grp => new
                                          {
                                              Sector = grp.Key,
                                              Profit = grp.Sum(s => s.Profit),
                                              TotalEntry = grp.Sum(s => s.EntryPrice),
                                              TotalClose = grp.Sum(s => s.ClosePrice),
                                          })
                                          .ToList())
                        {
                            KeyPair Split = new KeyPair();
                            {
                                Split.Name = SplitObject.Sector;
                                Split.Value = SplitObject.Profit;
                            }
                            // A sector whose profits net to zero or less is dropped. For example,
                            // profits of 30 and -40 net to -10, so that sector gets no slice.
                            if (Split.Value > 0)
                            {
                                EquitySplitGraph.Add(Split);
                            }
                        }
                    }
                    // Unlike the client branch, this series is not sorted. Slices follow the order
                    // in which each sector first appears among the closed positions.
                    PieChartSeries = EquitySplitGraph;
                    {
                        NoPieChartData = PieChartSeries.Count == 0 ? true : false;
                        if (PieChartSeries.Count == 0)
                        {
                            OnDataupdate?.Invoke(this, EventArgs.Empty);
                        }
                    }
                }

                else
                if (_SelectedFilter.ID == CacheStore.AnalyticsFilterType.BySymbol && CacheStore.AnalyticsFilterType.BySymbol != null)
                {
                    // Makes the same closed-position copy as the sector branch, so a SectorIndex
                    // out of range fails here too, even though only the symbol is grouped.
                    List<AccountHistoryPosition> PreEquitySplit = new List<AccountHistoryPosition>();
                    {
                        foreach (AccountHistoryPosition Position in SelectedHistory.Positions)
                        {
                            if (Position.Status == PositionStatus.Closed)
                            {
                                AccountHistoryPosition EquitySplit = new AccountHistoryPosition();
                                {
                                    EquitySplit.Symbol = SelectedHistory.SymbolNames[Position.SymbolIndex];
                                    EquitySplit.SymbolIndex = Position.SymbolIndex;
                                    EquitySplit.Sector = SelectedHistory.SectorNames[Position.SectorIndex];
                                    EquitySplit.SectorIndex = Position.SectorIndex;
                                    EquitySplit.ClientIndex = Position.ClientIndex;
                                    EquitySplit.AssetType = Position.AssetType;
                                    EquitySplit.EntryPrice = Position.EntryPrice;
                                    EquitySplit.ClosePrice = Position.ClosePrice;
                                    EquitySplit.TakeProfit = Position.TakeProfit;
                                    EquitySplit.StopLoss = Position.StopLoss;
                                    EquitySplit.Profit = Position.Profit;
                                    EquitySplit.Size = Position.Size;
                                    EquitySplit.Badge = Position.Badge;
                                    EquitySplit.CreatedDate = Position.CreatedDate;
                                }
                                PreEquitySplit.Add(EquitySplit);
                            }
                        }
                    }

                    ObservableCollection<KeyPair> EquitySplitGraph = new ObservableCollection<KeyPair>();
                    {
                        foreach (var SplitObject in PreEquitySplit.GroupBy(test => test.Symbol)
                                          .Select(grp => new
                                          {
                                              Symbol = grp.Key,
                                              Profit = grp.Sum(s => s.Profit),
                                              TotalEntry = grp.Sum(s => s.EntryPrice),
                                              TotalClose = grp.Sum(s => s.ClosePrice),
                                          })
                                          .ToList())
                        {
                            KeyPair Split = new KeyPair();
                            {
                                Split.Name = SplitObject.Symbol;
                                Split.Value = SplitObject.Profit;
                                // As in the sector branch, symbols with a net profit of zero or
                                // less get no pie slice.
                                if (Split.Value > 0)
                                {
                                    EquitySplitGraph.Add(Split);
                                }
                            }
                        }
                    }
                    // Not sorted. Slices follow the order in which each symbol first appears among
                    // the closed positions.
                    PieChartSeries = EquitySplitGraph;
                    {
                        NoPieChartData = PieChartSeries.Count == 0 ? true : false;
                        if (PieChartSeries.Count == 0)
                        {
                            OnDataupdate?.Invoke(this, EventArgs.Empty);
                        }
                    }
                    {
                        ObservableCollection<KeyPair> AvgUsedMargins = new ObservableCollection<KeyPair>();
                        ObservableCollection<KeyPair> AvgUsedMarginLabels = new ObservableCollection<KeyPair>();
                        {

                            // For every position, only its own symbol group's entry is added, so the
                            // bar series holds one point per position (of a symbol with closed ones).
                            foreach (AccountHistoryPosition Position in SelectedHistory.Positions)
                            {
                                // The grouping is rebuilt for every position and covers only
                                // closed positions. A position whose symbol has no closed position
                                // adds no bar.
                                foreach (var SplitObject in PreEquitySplit.GroupBy(test => test.Symbol)
                                           .Select(grp => new
                                           {
                                               Symbol = grp.Key,
                                               AvgUsedMargins = grp.Sum(s => s.Profit),
                                               TotalEntry = grp.Sum(s => s.EntryPrice),
                                               TotalClose = grp.Sum(s => s.ClosePrice),
                                           })
                                           .ToList())
                                {
                                    KeyPair AvgUsedMargin = new KeyPair();

                                    {
                                        AvgUsedMargin.Name = SplitObject.Symbol;
                                        // Half the sum of the group's entry and close price
                                        // totals, times 100. For example, totals 1.2 and 1.3 give
                                        // 125. A matching position replaces this with its own
                                        // prices.
                                        AvgUsedMargin.Value = (((SplitObject.TotalEntry + SplitObject.TotalClose) / 2) * 100);
                                        if (SplitObject.Symbol == SelectedHistory.SymbolNames[Position.SymbolIndex])
                                        {
                                            // For example, EntryPrice 1.10 and ClosePrice 1.20
                                            // give ((1.10 + 1.20) / 2) * 100 = 115, whatever the
                                            // group totals were.
                                            AvgUsedMargin.Value = (((Position.EntryPrice + Position.ClosePrice) / 2) * 100);
                                            AvgUsedMarginLabels.Add(AvgUsedMargin);

                                            // The same instance was just added to
                                            // AvgUsedMarginLabels, so clearing ID here also clears
                                            // it there.
                                            AvgUsedMargin.ID = null;
                                            AvgUsedMargins.Add(AvgUsedMargin);

                                        }
                                    }
                                }
                            }
                        }
                        // Copies the points into a new collection, so the setter sees a new
                        // instance and raises PropertyChanged.
                        BarChartSeries = new ObservableCollection<KeyPair>(AvgUsedMargins);
                    }

                }
            }
            catch (Exception ex)
            {
                // OnDataupdate is raised before the busy state is reset and the error reported.
                // The series and NoPieChartData keep their previous values.
                OnDataupdate?.Invoke(this, EventArgs.Empty);

                PIcontrol.IsBusy(false);
                AnalyticsHelper.ReportErrorAsync("VertexAnalyticsViewModel",
                   ex.Message,
                    ex.StackTrace);
            }
        }

        /// <summary>
        /// Filter IDs come from CacheStore.AnalyticsFilterType. The trumped view adds ByClient;
        /// otherwise the BySector filter appears first under the label "By Client".
        /// </summary>
        void SetFilters()
        {
            // Clears the existing instance rather than assigning a new one, so any binding on
            // Filters stays attached. SelectedFilter is not reset here.
            Filters.Clear();
            {
                // With HasBeenTrumped set, three filters appear and BySector is labelled "By
                // Week". Otherwise only two appear.
                if (CacheStore.HasBeenTrumped)
                {
                    Filters.Add(new KeyPair() { ID = CacheStore.AnalyticsFilterType.ByClient, Name = "By Client" });
                    Filters.Add(new KeyPair() { ID = CacheStore.AnalyticsFilterType.BySector, Name = "By Week" });
                    Filters.Add(new KeyPair() { ID = CacheStore.AnalyticsFilterType.BySymbol, Name = "By Symbol" });
                }
                else
                {
                    Filters.Add(new KeyPair() { ID = CacheStore.AnalyticsFilterType.BySector, Name = "By Client" });
                    Filters.Add(new KeyPair() { ID = CacheStore.AnalyticsFilterType.BySymbol, Name = "By Symbol" });
                }
            };
        }
    }
}
