/*
 * Filters an account history list by search text, transaction type, sub-type and an optional date
 * range, then sums the rows left visible into six signed display strings. FilterAsync picks a type
 * from an action sheet and stores it in HistoryFilterGeneralType and HistoryFilterSubType. It then
 * calls the private ExecuteHistorySearch, which installs a predicate on the DataSource held first
 * in hsvm.History, refreshes it and passes it to CalcTotals. The public three-argument search does
 * the same with values passed in when its query is not null, and OnCallBack reruns the private one
 * with historySearch. The three totals methods share one bucketing rule: balance rows go by sign
 * to deposit or withdrawal, credit rows go by sign, adjustments stay together, and every other
 * type counts as profit. Separate flags drive the filter checkboxes, which the Filter* commands
 * set one at a time, and the calendar and filter panels, which CalenderAsync coordinates.
 */
using Microsoft.AppCenter.Analytics;
using Plugin.XamarinFormsSaveOpenPDFPackage;
using Syncfusion.DataSource;
using Syncfusion.DataSource.Extensions;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GarmeNix.Helpers;
using GarmeNix.Helpers.Extension;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.Services.NativeServices;
using GarmeNix.Validations;
using Xamarin.Forms;
using static GarmeNix.Helpers.Extension.Enums;

namespace GarmeNix.ViewsModels
{
    /// <summary>
    /// View model for the account history screen: holds the search and type filters, the custom
    /// date range flags and the six running totals shown under the list.
    /// </summary>
    public class HistoryPageViewModel : ViewModels.BaseViewModel
    {
        #region Fields
        bool isDateTimePickerEnabled = false;
        /// <summary>
        /// Backing list for segmantItems; that property's getter is private, so outside code can
        /// assign the segment items but only this class can read them back.
        /// </summary>
        private ObservableCollection<SfSegmentItem> _segmantItems;
        private int selectedIndex;
        string _SortProperty;
        /// <summary>
        /// Totals are kept as display strings, and "0.00" is the "nothing in this bucket" value
        /// that each recalculation starts from.
        /// </summary>
        string _TotalProfit = "0.00";
        string _Deposit = "0.00";
        string _CreditOut = "0.00";
        string _Adjustment = "0.00";
        string _Withdrawal = "0.00";
        string _CreditIN = "0.00";

        bool _IsPopupVisible = false;
        /// <summary>
        /// Flipped by CustomIconClicked on each run of the custom icon command, so two runs bring
        /// it back to false.
        /// </summary>
        bool _IsCustomPopupVisible = false;

        /// <summary>
        /// All five start false, so no box is checked until a Filter* command first runs.
        /// </summary>
        bool _AllChecked;
        bool _TradesChecked;
        bool _SLTPChecked;
        bool _OrdersChecked;
        bool _MoneyChecked;


        /// <summary>
        /// Written at the end of every totals method; true means no non-summary row was among the
        /// rows just totalled.
        /// </summary>
        bool _isDisplayListEmpty;

   
        /// <summary>
        /// Only the totals methods append to it, one TransactionType per non-summary row in the
        /// order rows are visited; the setter swaps the list without a notification.
        /// </summary>
        List<string> _tempList = new List<string>();
        /// <summary>
        /// Both cached commands are created in the constructor and never reassigned, so bindings
        /// see the same instance for these two.
        /// </summary>
        private readonly ICommand _filterMarketOrderCommand;
        private readonly ICommand _filterEntryOrdersCommand;

        bool _isFilter;
        /// <summary>
        /// Mark which panel is open; CalenderAsync closes the filter panel whenever it runs,
        /// whichever branch it takes.
        /// </summary>
        bool _isCalender;
        bool _isCustomRange;
        bool _isContentVisible;
        /// <summary>
        /// Both colours hold default(Color) until they are first assigned.
        /// </summary>
        Color filterColor;
        Color calenderColor;
        #endregion

        #region Properties
        /// <summary>
        /// Public fields, not properties, so changing them raises no change notification; they are
        /// read when the next search runs.
        /// </summary>
        public string historySearch;
        /// <summary>
        /// Values below 4 are cast to EnumHistoryGeneralType and must match each row's Type; 4 or
        /// more turns the type test off.
        /// </summary>
        public int HistoryFilterGeneralType;
        /// <summary>
        /// Null, empty or "General" means no sub-type filter; any other value must equal the row's
        /// Sub_type, ignoring case.
        /// </summary>
        public string HistoryFilterSubType;


        public ObservableCollection<SfSegmentItem> segmantItems
        {
            private get
            {
                return _segmantItems;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _segmantItems = value;
            }
        }
        public bool IsDateTimePickerEnabled
        {
            get
            {
                return isDateTimePickerEnabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The equality check means that assigning the same value raises no
                // PropertyChanged; the totals, popup, list-empty and filter-flag setters below
                // follow the same rule.
                if (isDateTimePickerEnabled != value)
                {
                    isDateTimePickerEnabled = value;
                    OnNotifyPropertyChanged();
                }
            }
        }
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (selectedIndex != value)
                {
                    selectedIndex = value;
                    OnNotifyPropertyChanged();
                }
            }
        }
        private int _historySegmentIndex;


        public string SortProperty
        {
            get
            {
                return _SortProperty;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_SortProperty != value)
                {
                    _SortProperty = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Text, not a number: CalcTotals writes "0.00" first and then, if the profit sum is
        /// nonzero, the signed two-decimal form, so one run can raise two notifications.
        /// </summary>
        public string TotalProfit
        {
            get
            {
                return _TotalProfit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_TotalProfit != value)
                {
                    _TotalProfit = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public string Deposit
        {
            get
            {
                return _Deposit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_Deposit != value)
                {
                    _Deposit = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public string CreditOut
        {
            get
            {
                return _CreditOut;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_CreditOut != value)
                {
                    _CreditOut = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public string Adjustment
        {
            get
            {
                return _Adjustment;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_Adjustment != value)
                {
                    _Adjustment = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public string Withdrawal
        {
            get
            {
                return _Withdrawal;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_Withdrawal != value)
                {
                    _Withdrawal = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public string CreditIN
        {
            get
            {
                return _CreditIN;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_CreditIN != value)
                {
                    _CreditIN = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool IsPopupVisible
        {
            get
            {
                return _IsPopupVisible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_IsPopupVisible != value)
                {
                    _IsPopupVisible = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool IsCustomPopupVisible
        {
            get
            {
                return _IsCustomPopupVisible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_IsCustomPopupVisible != value)
                {
                    _IsCustomPopupVisible = value;
                    OnNotifyPropertyChanged();
                }
            }
        }


        public bool AllChecked
        {
            get
            {
                return _AllChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_AllChecked != value)
                {
                    _AllChecked = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool TradesChecked
        {
            get
            {
                return _TradesChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_TradesChecked != value)
                {
                    _TradesChecked = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool SLTPChecked
        {
            get
            {
                return _SLTPChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_SLTPChecked != value)
                {
                    _SLTPChecked = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool OrdersChecked
        {
            get
            {
                return _OrdersChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_OrdersChecked != value)
                {
                    _OrdersChecked = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool MoneyChecked
        {
            get
            {
                return _MoneyChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_MoneyChecked != value)
                {
                    _MoneyChecked = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public bool IsDisplayListEmpty
        {
            get
            {
                return _isDisplayListEmpty;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isDisplayListEmpty != value)
                {
                    _isDisplayListEmpty = value;
                    OnNotifyPropertyChanged();
                }
            }
        }
        public ICommand ReportCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }


        public List<string> TempList
        {
            get
            {
                return _tempList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _tempList = value;
            }
        }



        /// <summary>
        /// A new Command is built on every get, so a binding that reads it twice holds two
        /// different instances.
        /// </summary>
        public ICommand HistorySearchCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Command<string>(ExecuteHistorySearch); }
        }
        /// <summary>
        /// Unlike most setters here, this one raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public Color FilterColor
        {
            get { return filterColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                filterColor = value;
                OnNotifyPropertyChanged(nameof(FilterColor));
            }
        }
        public Color CalenderColor
        {
            get { return calenderColor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                calenderColor = value;
                OnNotifyPropertyChanged(nameof(CalenderColor));
            }
        }

        /// <summary>
        /// IsFilter, IsCalender, IsCustomRange and IsContentVisible notify on every assignment, so
        /// writing false over false still refreshes bindings.
        /// </summary>
        public bool IsFilter
        {
            get
            {
                return _isFilter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isFilter = value;
                OnNotifyPropertyChanged();
            }
        }



        public bool IsCalender
        {
            get
            {
                return _isCalender;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isCalender = value;
                OnNotifyPropertyChanged();
            }
        }


        /// <summary>
        /// Read by the public search overload to turn on the inclusive date test; the private
        /// overload reads hsvm.IsCustomRange instead.
        /// </summary>
        public bool IsCustomRange
        {
            get { return _isCustomRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isCustomRange = value;
                OnNotifyPropertyChanged();
            }
        }

        public bool IsContentVisible
        {
            get
            {
                return _isContentVisible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isContentVisible = value;
                OnNotifyPropertyChanged();
            }
        }
    
    
    
        /// <summary>
        /// Only the market-order and entry-order commands are cached; the other filter commands are
        /// rebuilt on each get.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HistoryPageViewModel()
        {
            _filterMarketOrderCommand = new Command(FilterMarketOrder);

            _filterEntryOrdersCommand = new Command(FilterEntryOrders);
         
        }
        /// <summary>
        /// Each Filter* method checks exactly one of the five filter flags and clears the other
        /// four, so the checkboxes act like a radio group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterMarketOrder()
        {
            AllChecked = false;
            // The market-order filter marks the trades flag, while FilterEntryOrders marks the
            // orders flag.
            TradesChecked = true;
            SLTPChecked = false;
            OrdersChecked = false;
            MoneyChecked = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterEntryOrders()
        {
            AllChecked = false;
            TradesChecked = false;
            SLTPChecked = false;
            OrdersChecked = true;
            MoneyChecked = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterSLTPOrder()
        {
            AllChecked = false;
            TradesChecked = false;
            SLTPChecked = true;
            OrdersChecked = false;
            MoneyChecked = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterMoneyTrans()
        {
            AllChecked = false;
            TradesChecked = false;
            SLTPChecked = false;
            OrdersChecked = false;
            MoneyChecked = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FilterALL()
        {
            // Selecting all is a fifth flag of its own, so the other four end false rather than
            // all being set true.
            AllChecked = true;
            TradesChecked = false;
            SLTPChecked = false;
            OrdersChecked = false;
            MoneyChecked = false;
        }
       
        
        
        /// <summary>
        /// async void, so an exception after the await goes to the synchronization context rather
        /// than to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void FilterAsync()
        {
            // Tracking errors are caught and discarded, so analytics cannot stop the action sheet
            // from opening; every TrackEvent call in this class is wrapped the same way.
            try { Analytics.TrackEvent("History:::: History : Filter"); } catch { }
            // Cancel or a dismissed sheet gives "Cancel" or null; Cancel leaves the filter as it
            // was, and null is treated like General.
            var result = await Application.Current.MainPage.DisplayActionSheet("Select filter type","Cancel", null, Constants.SubFilter_General_History);
            if (result == "Cancel")
                return;

            if (result == Constants.SubFilter_General || result == null)
            {
                // General turns the type and sub-type tests off, so all history shows.
                HistoryFilterGeneralType = 4;
                HistoryFilterSubType = null;
            }

            else if (result == Constants.SubFilter_General_Orders)
            {
                // Orders and trades store both the enum value and the chosen label, so a row then
                // needs a matching Type and a Sub_type equal to that label, ignoring case.
                HistoryFilterGeneralType = (int)EnumHistoryGeneralType.ORDERS;

                HistoryFilterSubType = result;
            }

            else if (result == Constants.SubFilter_General_Trades)
            {
                HistoryFilterGeneralType = (int)EnumHistoryGeneralType.TRADES;

                HistoryFilterSubType = result;
            }

            else
            {
                // Any label other than General, Orders and Trades counts as a money choice, and
                // the label is kept for the Sub_type test.
                HistoryFilterGeneralType = (int)EnumHistoryGeneralType.MONEY;

                HistoryFilterSubType = result;
            }

            // Reruns the search with the current text so the new filter takes effect at once.
            ExecuteHistorySearch(historySearch);
        }
        /// <summary>
        /// Runs synchronously despite the name. The calendar toggles only while content is visible;
        /// otherwise both the calendar and the filter panels are closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalenderAsync()
        {
            // The filter panel is closed first, so after this call it is never left open together
            // with the calendar.
            if (IsFilter)
            {
                IsFilter = false;
            }
         
            if (IsContentVisible)
            {
                // The date fields are refilled from FromDate and ToDate before the calendar opens,
                // so they always show the range in effect, as "dd MMM yyyy", for example "05 Mar
                // 2021".
                FromDateField.AdsDate = FromDate.ToString("dd MMM yyyy");
                ToDateField.AdsDate = ToDate.ToString("dd MMM yyyy");
                // Toggles, so a second call while the content is visible closes the calendar
                // again, although the date fields are refilled either way.
                IsCalender = !IsCalender;
            }

            else
            {
                IsCalender = false;
                IsFilter = false;
            }

        }
        #endregion

        #region Filter

        /// <summary>
        /// FilterAsync is async void, so executing this command returns as soon as the action sheet
        /// is awaited, before any filter is applied.
        /// </summary>
        public ICommand FilterCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Command(FilterAsync); }
        }
        public ICommand FilterMarketOrderCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _filterMarketOrderCommand; }
        }
        public ICommand FilterEntryOrdersCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _filterEntryOrdersCommand; }
        }
        public ICommand FilterSLTPOrderCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Command(FilterSLTPOrder); }
        }
        public ICommand FilterMoneyTransCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Command(FilterMoneyTrans); }
        }
        public ICommand FilterALLCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Command(FilterALL); }
        }
        public ICommand CustomIconCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Command(CustomIconClicked); }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CustomIconClicked()
        {
            // Each run flips the popup flag, so the same command both opens and closes it.
            IsCustomPopupVisible = !IsCustomPopupVisible;
        }

        ObservableCollection<AccountHistory> _history;
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ReportClicked(object obj)
        {
        }

        private bool _historyFlag;
        


        /// <summary>
        /// Notifies on every assignment. The parameterless CalcTotals casts each element to
        /// AccountHistory, so an element of any other type throws there.
        /// </summary>
        public ObservableCollection<AccountHistory> History
        {
            get { return _history; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _history = value;
                OnNotifyPropertyChanged(nameof(History));
            }
        }
        public bool SelectedAccountChanged { [MethodImpl(MethodImplOptions.NoInlining)] internal set; get; }
        /// <summary>
        /// Rebuilds all six totals from the rows the data source currently displays, so the figures
        /// follow the active search and filters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalcTotals(DataSource dataSource)
        {
            try { Analytics.TrackEvent("HistoryPageViewModel::: CalcTotals"); } catch { }
            // The reset comes first so a bucket with no matching rows shows "0.00" rather than the
            // result of the previous run.
            TotalProfit = "0.00";
            Deposit = "0.00";
            Withdrawal = "0.00";
            Adjustment = "0.00";
            CreditIN = "0.00";
            CreditOut = "0.00";

            // Sums are kept in decimal, so amounts such as 0.10 add exactly; formatting to text
            // happens only once, after the loop.
            decimal _profit = 0;
            decimal _withdrawal = 0;
            decimal _adjustment = 0;
            decimal _deposit = 0;
            decimal _CreditIn = 0;
            decimal _CreditOut = 0;

            // Summary rows are skipped, as in the overloads below; a row that is not an
            // AccountHistory makes accountHistory null and throws.
            foreach (var item in dataSource.DisplayItems)
            {
                var accountHistory = item as AccountHistory;

                if (accountHistory.IsSummary)
                    continue;


                // TempList is never cleared, so it grows by one entry per row on every
                // recalculation.
                TempList.Add(accountHistory.TransactionType);


                // TransactionType must not be null; a null value throws here.
                switch (accountHistory.TransactionType.ToLower())
                {
                    // ToLower makes the type match case-insensitive, so "Balance" and "BALANCE"
                    // both land in this case.
                    case "balance":

                        // Only this brand uses Amount as given; every other brand rebuilds the
                        // amount from the Comment text.
                        if (AccountsDetails.CurrentAccount.TraderProducts.Brand == Constants.MIT_STR_CONNECT)
                        {
                            // Only a strictly positive amount is a deposit; zero and negative
                            // balance rows go to withdrawal.
                            if (accountHistory.Amount > 0)
                            {
                                _deposit += accountHistory.Amount;
                            }
                            else
                            {
                                // Withdrawal therefore collects only zero or negative amounts; for
                                // example, -50 and -25.50 sum to -75.50.
                                _withdrawal += accountHistory.Amount;
                            }
                        }

                        else
                        {
                            // Takes the text after the first '_', splits it on '.', and parses the
                            // second piece. Example: "x_12.345" gives pieces "12" and "345", so
                            // Amount becomes 345. A comment with fewer than two pieces throws, and
                            // Amount on the row is overwritten, so the change persists.
                            accountHistory.Amount = decimal.Parse(accountHistory.Comment.Substring(accountHistory.Comment.IndexOf("_") + 1).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                            accountHistory.Amount = Decimal.Round(accountHistory.Amount, 2);

                            if (accountHistory.Amount > 0)
                            {
                                _deposit += accountHistory.Amount;
                            }
                            else
                            {
                                _withdrawal += accountHistory.Amount;
                            }

                        }


                        break;

                    case "credit":
                        // Credits split by sign; zero counts as credit in.
                        if (accountHistory.Amount < 0)
                        {
                            // Credit out therefore only ever holds zero or a negative sum.
                            _CreditOut += accountHistory.Amount;
                        }
                        else
                        {
                            _CreditIn += accountHistory.Amount;
                        }

                        break;

                    case "adjustment":
                        // Adjustments keep their sign, so positive and negative rows offset each
                        // other: 20 and -5 give 15.
                        _adjustment += accountHistory.Amount;
                        break;

                    // Any type other than balance, credit or adjustment is added to profit.
                    default:
                        _profit += accountHistory.Amount;
                        break;
                }

            }

            // Positive totals show as "+ 12.50" and negative ones as "-(12.50)"; a zero total
            // keeps its "0.00" reset value.
            if (_deposit != 0)
                Deposit = _deposit > 0 ? "+ " + _deposit.ToString("F2") : "-" + "("+ _deposit.ToString("F2").Replace("-","") +")";


            // With the sum -75.50 from the example above, F2 gives "-75.50", the minus is
            // stripped, and the text becomes "-(75.50)".
            if (_withdrawal != 0)
                Withdrawal = _withdrawal > 0 ? "+ " + _withdrawal.ToString("F2") : "-" + "("+ _withdrawal.ToString("F2").Replace("-", "") + ")";


            // An adjustment sum of 15 formats as "+ 15.00"; only adjustment and profit can take
            // either form, since the other four buckets are filled by sign.
            if (_adjustment != 0)
                Adjustment = _adjustment > 0 ? "+ " + _adjustment.ToString("F2") : "-" + "("+ _adjustment.ToString("F2").Replace("-", "") + ")";


            // Example: profit rows of 100.5 and -30 sum to 70.5, shown as "+ 70.50".
            if (_profit != 0)
                TotalProfit = _profit > 0 ? "+ " + _profit.ToString("F2") : "-" + "("+ _profit.ToString("F2").Replace("-", "") + ")";


            if (_CreditIn != 0)
                CreditIN = _CreditIn > 0 ? "+ " + _CreditIn.ToString("F2") : "-" + "("+ _CreditIn.ToString("F2").Replace("-", "") + ")";


            if (_CreditOut != 0)
                CreditOut = _CreditOut > 0 ? "+ " + _CreditOut.ToString("F2") : "-" + "("+_CreditOut.ToString("F2").Replace("-", "") + ")";


            // Empty when no row but the summary rows is displayed, whatever the rows add up to.
            IsDisplayListEmpty = !dataSource.DisplayItems.OfType<AccountHistory>().Any(h => !h.IsSummary);
        }

        /// <summary>
        /// Same calculation over the whole History collection, skipping summary rows, and without
        /// applying the current search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalcTotals()
        {
            try { Analytics.TrackEvent("HistoryPageViewModel::: CalcTotals"); } catch { }
            TotalProfit = "0.00";
            Deposit = "0.00";
            Withdrawal = "0.00";
            Adjustment = "0.00";
            CreditIN = "0.00";
            CreditOut = "0.00";

            decimal _profit = 0;
            decimal _withdrawal = 0;
            decimal _adjustment = 0;
            decimal _deposit = 0;
            decimal _CreditIn = 0;
            decimal _CreditOut = 0;

            foreach (var item in History)
            {
                // A direct cast, so an element that is not an AccountHistory throws
                // InvalidCastException here rather than failing later on a null.
                var accountHistory = (AccountHistory)item;

                if (((Responses.AccountHistory)item).IsSummary)
                    continue;


                TempList.Add(accountHistory.TransactionType);


                switch (accountHistory.TransactionType.ToLower())
                {
                    case "balance":

                        if (AccountsDetails.CurrentAccount.TraderProducts.Brand == Constants.MIT_STR_CONNECT)
                        {
                            if (accountHistory.Amount > 0)
                            {
                                _deposit += accountHistory.Amount;
                            }
                            else
                            {
                                _withdrawal += accountHistory.Amount;
                            }
                        }

                        else
                        {
                            accountHistory.Amount = decimal.Parse(accountHistory.Comment.Substring(accountHistory.Comment.IndexOf("_") + 1).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                            accountHistory.Amount = Decimal.Round(accountHistory.Amount, 2);

                            if (accountHistory.Amount > 0)
                            {
                                _deposit += accountHistory.Amount;
                            }
                            else
                            {
                                _withdrawal += accountHistory.Amount;
                            }

                        }


                        break;

                    case "credit":
                        if (accountHistory.Amount < 0)
                        {
                            _CreditOut += accountHistory.Amount;
                        }
                        else
                        {
                            _CreditIn += accountHistory.Amount;
                        }

                        break;

                    case "adjustment":
                        _adjustment += accountHistory.Amount;
                        break;

                    default:
                        _profit += accountHistory.Amount;
                        break;
                }

            }

            if (_deposit != 0)
                Deposit = _deposit > 0 ? "+ " + _deposit.ToString("F2") : "-" + "("+ _deposit.ToString("F2").Replace("-","") +")";


            if (_withdrawal != 0)
                Withdrawal = _withdrawal > 0 ? "+ " + _withdrawal.ToString("F2") : "-" + "("+ _withdrawal.ToString("F2").Replace("-", "") + ")";


            if (_adjustment != 0)
                Adjustment = _adjustment > 0 ? "+ " + _adjustment.ToString("F2") : "-" + "("+ _adjustment.ToString("F2").Replace("-", "") + ")";


            if (_profit != 0)
                TotalProfit = _profit > 0 ? "+ " + _profit.ToString("F2") : "-" + "("+ _profit.ToString("F2").Replace("-", "") + ")";


            if (_CreditIn != 0)
                CreditIN = _CreditIn > 0 ? "+ " + _CreditIn.ToString("F2") : "-" + "("+ _CreditIn.ToString("F2").Replace("-", "") + ")";


            if (_CreditOut != 0)
                CreditOut = _CreditOut > 0 ? "+ " + _CreditOut.ToString("F2") : "-" + "("+_CreditOut.ToString("F2").Replace("-", "") + ")";


            // Looks at the whole History, so a row hidden by the search still keeps this flag
            // false.
            IsDisplayListEmpty = !History.OfType<AccountHistory>().Any(h => !h.IsSummary);
        }

        /// <summary>
        /// The same totals pass runs over hsvm.History instead of this view model's History; the
        /// local History declared inside shadows the property for the rest of the method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalcTotalsAfterDelete()
        {
            try { Analytics.TrackEvent("HistoryPageViewModel::: CalcTotalsAfterDelete"); } catch { }
            TotalProfit = "0.00";
            Deposit = "0.00";
            Withdrawal = "0.00";
            Adjustment = "0.00";
            CreditIN = "0.00";
            CreditOut = "0.00";

            decimal _profit = 0;
            decimal _withdrawal = 0;
            decimal _adjustment = 0;
            decimal _deposit = 0;
            decimal _CreditIn = 0;
            decimal _CreditOut = 0;
            var History = hsvm.History;
            foreach (var item in History)
            {
                var accountHistory = (AccountHistory)item;

                if (((Responses.AccountHistory)item).IsSummary)
                    continue;


                TempList.Add(accountHistory.TransactionType);


                switch (accountHistory.TransactionType.ToLower())
                {
                    case "balance":

                        if (AccountsDetails.CurrentAccount.TraderProducts.Brand == Constants.MIT_STR_CONNECT)
                        {
                            if (accountHistory.Amount > 0)
                            {
                                _deposit += accountHistory.Amount;
                            }
                            else
                            {
                                _withdrawal += accountHistory.Amount;
                            }
                        }

                        else
                        {
                            accountHistory.Amount = decimal.Parse(accountHistory.Comment.Substring(accountHistory.Comment.IndexOf("_") + 1).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                            accountHistory.Amount = Decimal.Round(accountHistory.Amount, 2);

                            if (accountHistory.Amount > 0)
                            {
                                _deposit += accountHistory.Amount;
                            }
                            else
                            {
                                _withdrawal += accountHistory.Amount;
                            }

                        }


                        break;

                    case "credit":
                        if (accountHistory.Amount < 0)
                        {
                            _CreditOut += accountHistory.Amount;
                        }
                        else
                        {
                            _CreditIn += accountHistory.Amount;
                        }

                        break;

                    case "adjustment":
                        _adjustment += accountHistory.Amount;
                        break;

                    default:
                        _profit += accountHistory.Amount;
                        break;
                }

            }

            if (_deposit != 0)
                Deposit = _deposit > 0 ? "+ " + _deposit.ToString("F2") : "-" + "("+ _deposit.ToString("F2").Replace("-","") +")";


            if (_withdrawal != 0)
                Withdrawal = _withdrawal > 0 ? "+ " + _withdrawal.ToString("F2") : "-" + "("+ _withdrawal.ToString("F2").Replace("-", "") + ")";


            if (_adjustment != 0)
                Adjustment = _adjustment > 0 ? "+ " + _adjustment.ToString("F2") : "-" + "("+ _adjustment.ToString("F2").Replace("-", "") + ")";


            if (_profit != 0)
                TotalProfit = _profit > 0 ? "+ " + _profit.ToString("F2") : "-" + "("+ _profit.ToString("F2").Replace("-", "") + ")";


            if (_CreditIn != 0)
                CreditIN = _CreditIn > 0 ? "+ " + _CreditIn.ToString("F2") : "-" + "("+ _CreditIn.ToString("F2").Replace("-", "") + ")";


            if (_CreditOut != 0)
                CreditOut = _CreditOut > 0 ? "+ " + _CreditOut.ToString("F2") : "-" + "("+_CreditOut.ToString("F2").Replace("-", "") + ")";


            // Uses the local History, so the empty flag follows hsvm's rows, not this object's.
            IsDisplayListEmpty = !History.OfType<AccountHistory>().Any(h => !h.IsSummary);
        }
        /// <summary>
        /// Filters the shared history data source by text, type, date range and sub-type passed in
        /// by the caller. When query is null no filtering runs and only the footers are shown
        /// again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExecuteHistorySearch(string query, int Type, string SubType)
        {
            if (query != null)
            {
                try { Analytics.TrackEvent("History:::: ExecuteHistorySearch * Query : " + query); } catch { }
                // Falls back to HomePage.m_History when hsvm is null, but totals are then not
                // recalculated.
                var history = hsvm != null ? hsvm.History : HomePage.m_History;
                // The first element of the history collection is expected to be the DataSource;
                // any other element type makes dataSource null and the next line throws.
                var dataSource = history[0] as DataSource;
                // The predicate is a local function that captures query, Type and SubType, so
                // later refreshes of this data source keep using these values until another search
                // installs a new predicate.
                dataSource.Filter = FilterHistory;
                // RefreshFilter reapplies the predicate so DisplayItems is current before
                // CalcTotals reads it.
                dataSource.RefreshFilter();
                if (hsvm != null)
                    CalcTotals(dataSource);
            }

            // Reached on every call, including one with a null query, so specificSummary must
            // already be set.
            specificSummary.HideFooters = false;

            // Example: with query "eur", Type 4, no custom range and a null SubType, a row whose
            // Symbol is "EURUSD" passes, while a non-summary row whose type, symbol and instrument
            // name all lack "EUR" is hidden. While a sub-type test is active, a row with a null
            // Sub_type throws.
            bool FilterHistory(object o)
            {

                // A direct cast: every item this data source filters must be an AccountHistory, or
                // this cast throws.
                var accountHistory = (AccountHistory)o;

                // Summary rows always pass so footers stay visible. Text matches type, symbol or
                // instrument name, ignoring case. Date bounds compare dates only and include both
                // ends.
                return accountHistory.IsSummary || (string.IsNullOrEmpty(query) ||
                (accountHistory.TransactionType != null && accountHistory.TransactionType.ToUpper().Contains(query.ToUpper())
                || accountHistory.Symbol != null && accountHistory.Symbol.ToUpper().Contains(query.ToUpper())
                || accountHistory.InstrumentName != null && accountHistory.InstrumentName.ToUpper().Contains(query.ToUpper()))) &&

                ((Type < 4 ? accountHistory.Type == (Enums.EnumHistoryGeneralType)Type : true)

                && (IsCustomRange ? accountHistory.DateTime.Date >= HomePage.FromDate_.Date && accountHistory.DateTime.Date <= HomePage.ToDate_.Date : true)

                && ((!string.IsNullOrEmpty(SubType)) && SubType != "General" ? accountHistory.Sub_type.ToUpper() == SubType.ToUpper() : true));
            }
        }
        /// <summary>
        /// Reruns the private search with the stored historySearch text, so the list and totals are
        /// rebuilt with hsvm's current filters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnCallBack()
        {
            try { Analytics.TrackEvent("History:::: OnCallBack"); } catch { }
            ExecuteHistorySearch(historySearch);
        }
        /// <summary>
        /// Same filter, but it reads the type, sub-type and range from hsvm rather than from
        /// parameters, and it always recalculates totals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteHistorySearch(string query)
        {
            try { Analytics.TrackEvent("HistoryPageViewModel:::: History Logs"); } catch { }
            // No null check here: hsvm must be set and its History must hold the DataSource at
            // index 0.
            var history = hsvm.History;
            var dataSource = history[0] as DataSource;
            dataSource.Filter = FilterHistory;
            dataSource.RefreshFilter();
            CalcTotals(dataSource);

            specificSummary.HideFooters = false;

            // Reads hsvm's fields on each call rather than capturing values, so a change to hsvm's
            // filters takes effect on the next RefreshFilter of this data source.
            bool FilterHistory(object o)
            {

                // Precedence groups the test as IsSummary || (text test && (type && range &&
                // sub-type)), so a summary row skips every other test.
                var accountHistory = (AccountHistory)o;

                return accountHistory.IsSummary || (string.IsNullOrEmpty(query) ||
                (accountHistory.TransactionType != null && accountHistory.TransactionType.ToUpper().Contains(query.ToUpper())
                || accountHistory.Symbol != null && accountHistory.Symbol.ToUpper().Contains(query.ToUpper())
                || accountHistory.InstrumentName != null && accountHistory.InstrumentName.ToUpper().Contains(query.ToUpper()))) &&

                ((hsvm.HistoryFilterGeneralType < 4 ? accountHistory.Type == (Enums.EnumHistoryGeneralType)hsvm.HistoryFilterGeneralType : true)

                && (hsvm.IsCustomRange ? accountHistory.DateTime.Date >= HomePage.FromDate_.Date && accountHistory.DateTime.Date <= HomePage.ToDate_.Date : true)

                && ((!string.IsNullOrEmpty(hsvm.HistoryFilterSubType)) && hsvm.HistoryFilterSubType != "General" ? accountHistory.Sub_type.ToUpper() == hsvm.HistoryFilterSubType.ToUpper() : true));
            }
        }

        #endregion


    }
}
