/*
 * Backs a trade-entry screen for one symbol. The constructor finds the live symbol instance in the
 * repository's groups and wires the page commands. The buy and sell commands fill the default lot,
 * stop-loss and take-profit values, and the check methods compare the entered prices with the
 * current quotes. Results reach the view through change-notifying properties: error flags, helper
 * texts, colours and PlaceOrderEnabled. The checks share the backing fields _sl, _tp, _atPrice,
 * _amount, _PipLocation and _StepValue, together with Buysell and _selectedAutomationTab.
 * CheckAtPriceValue is the main entry: it runs CheckSLTPValue first and then one pending-order
 * check chosen by the selected tab.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security.Principal;
using System.Windows.Input;
using GarmeNix.Responses;

namespace GarmeNix.Views.AddTradesPage
{
    public partial class AddTradesViewModel : BaseViewModel
    {
        /// <summary>
        /// Most properties in this declaration have only a set accessor, so they are write-only and
        /// the code here reads the underscore fields directly. Each setter raises PropertyChanged
        /// under the property's own name through OnPropertyChanged.
        /// </summary>
        int _historySegmentIndex;
        bool _isSellLimit;
        /// <summary>
        /// This is a plain public field, so writing it raises no change notification.
        /// </summary>
        public bool IsPageOpenned;
        readonly ICommand _backCommand;
        readonly ICommand _opendSymbolListCommand;
        readonly ICommand _buyCommand;
        readonly ICommand _sellCommand;
        readonly ICommand _placeOrderCommand;
        readonly ICommand _openCloseComboCommand;
        /// <summary>
        /// Get-only and assigned once in the constructor, so the command instances never change
        /// after construction.
        /// </summary>
        public ICommand BackCommand { get; }
        public ICommand OpendSymbolListCommand { get; }
        public ICommand BuyCommand { get; }
        public ICommand SellCommand { get; }
        public ICommand PlaceOrderCommand { get; }
        /// <summary>
        /// Replacing the collection raises a notification for SegSource. The initial empty
        /// collection comes from the field initializer below.
        /// </summary>
        public ObservableCollection<string> SegSource { set { _segSource = value; OnPropertyChanged(); } }
        ObservableCollection<string> _segSource = new ObservableCollection<string>();
        /// <summary>
        /// A plain field that CheckSLTPValue reads on every run. The total-amount step treats any
        /// value other than 0 as a sell, while the side blocks test 0 and 1 separately. A value
        /// such as 2 therefore prices from Bid but skips both side blocks.
        /// </summary>
        public int Buysell;
        public int HistorySegmentIndex { set { _historySegmentIndex = value; OnPropertyChanged(); } }
        public bool IsSellLimit { set { _isSellLimit = value; OnPropertyChanged(); } }
        /// <summary>
        /// Assigned once from App.DMTRepository.CurrentGroup in the constructor. When that is null,
        /// the constructor searches every group in App.DMTRepository.Groups instead.
        /// </summary>
        public IList<MWSymbol> Symbols { get; }

        /// <summary>
        /// Bound to OpenCloseCombo, which flips ComboIsOpened.
        /// </summary>
        public ICommand OpenCloseComboCommand { get; }
        /// <summary>
        /// The six section flags from here down are set false together by ExpandMenusAsync, which
        /// BuyTrade and SellTrade call.
        /// </summary>
        bool _isStopLossOpenned;
        public bool IsStopLossOpenned { set { _isStopLossOpenned = value; OnPropertyChanged(); } }

        bool _isTakeProfitOpenned;
        public bool IsTakeProfitOpenned { set { _isTakeProfitOpenned = value; OnPropertyChanged(); } }

        bool _isBuyLimitOpenend;
        public bool IsBuyLimitOpenend { set { _isBuyLimitOpenend = value; OnPropertyChanged(); } }

        bool _isSellLimitOpenend;
        public bool IsSellLimitOpenend { set { _isSellLimitOpenend = value; OnPropertyChanged(); } }

        bool _isSellStopOpenend;
        public bool IsSellStopOpenend { set { _isSellStopOpenend = value; OnPropertyChanged(); } }

        bool _isBuyStopOpenend;
        public bool IsBuyStopOpenend { set { _isBuyStopOpenend = value; OnPropertyChanged(); } }

        bool isEntryViewOpen;
        public bool IsEntryViewOpen { set { isEntryViewOpen = value; OnPropertyChanged(); } }
        bool _ShowSell;
        public bool ShowSell { set { _ShowSell = value; OnPropertyChanged(); } }

        MWSymbol _tradeSymbol;
        /// <summary>
        /// Write-only; the constructor and SetDefaultValues read the resolved instance through
        /// _tradeSymbol.
        /// </summary>
        public MWSymbol TradeSymbol { set { _tradeSymbol = value; OnPropertyChanged(); } }

        string _amount;
        public string Amount { set { _amount = value; OnPropertyChanged(); } }

        string _automationType;
        public string AutomationType { set { _automationType = value; OnPropertyChanged(); } }

        /// <summary>
        /// Null means no entry price. CheckAtPriceBuyLimit, CheckAtPriceSellLimit and
        /// CheckAtPriceSellStop skip their tests when it is null, while CheckAtBuyPrice reads
        /// .Value before testing.
        /// </summary>
        decimal? _atPrice;
        public decimal? AtPrice { set { _atPrice = value; OnPropertyChanged(); } }
        /// <summary>
        /// Runs synchronously and clears the six stop-loss, take-profit and pending-order section
        /// flags in one pass. Each flag raises its own change notification.
        /// </summary>
        public void ExpandMenusAsync()
        {
            IsStopLossOpenned = false;
            IsTakeProfitOpenned = false;
            IsBuyLimitOpenend = false;
            IsSellLimitOpenend = false;
            IsSellStopOpenend = false;
            IsBuyStopOpenend = false;

        }

        /// <summary>
        /// Null means no take-profit. SetDefaultValues fills it only while null, and the digit test
        /// in CheckSLTPValue reads its invariant-culture text.
        /// </summary>
        decimal? _tp;
        public decimal? TP { set { _tp = value; OnPropertyChanged(); } }

        /// <summary>
        /// Null means no stop-loss. SetDefaultValues fills it only while null, and each
        /// pending-order check skips its SL tests when it is null.
        /// </summary>
        decimal? _sl;
        public decimal? SL { set { _sl = value; OnPropertyChanged(); } }


        string _comment;
        public string Comment { set { _comment = value; OnPropertyChanged(); } }

        int _selectedAutomationTab;
        /// <summary>
        /// Writes _selectedAutomationTab, the value CheckAtPriceValue switches on. Setting it does
        /// not rerun any check by itself.
        /// </summary>
        public int SelectedPendingOrderType
        {
            set
            {
                _selectedAutomationTab = value;
                OnPropertyChanged();
            }
        }

        string _atPriceCondition;
        public string AtPriceCondition
        {
            set
            {
                _atPriceCondition = value;
                // The value is also copied into AtPriceSign before the notification. The
                // notification raised here names AtPriceCondition only.
                AtPriceSign = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each colour property forwards to a MainColor member and then notifies under its own
        /// name, such as AtPriceColor, not under the forwarded member's name.
        /// </summary>
        public Xamarin.Forms.Color AtPriceColor { set { AtPriceMainColor = value; OnPropertyChanged(); } }
        public Xamarin.Forms.Color AtPriceLabelColor { set { AtPriceLabelMainColor = value; OnPropertyChanged(); } }
        public Xamarin.Forms.Color SLLabelColor { set { SLLabelMainColor = value; OnPropertyChanged(); } }
        public Xamarin.Forms.Color TPLabelColor { set { TPLabelMainColor = value; OnPropertyChanged(); } }
        public Xamarin.Forms.Color SLColor { set { SLMainColor = value; OnPropertyChanged(); } }
        public Xamarin.Forms.Color TPColor { set { TPMainColor = value; OnPropertyChanged(); } }

        string _slCondition;
        public string SLCondition
        {
            set
            {
                // The chained assignment stores the same value in SLSign and _slCondition. In C#
                // an assignment expression yields the assigned value, not a read back through a
                // getter.
                _slCondition = SLSign = value;
                OnPropertyChanged();
            }
        }

        string _tpCondition;
        public string TPCondition
        {
            set
            {
                // Same chained store for TPSign and _tpCondition.
                _tpCondition = TPSign = value;
                OnPropertyChanged();
            }
        }
        bool _hasError;
        public bool HasError { set { _hasError = value; OnPropertyChanged(); } }
        bool _atpriceEmpty;
        public bool AtPriceEmpty
        {
            set
            {
                _atpriceEmpty = value;
                OnPropertyChanged();
            }
        }

        string _errorType;
        public string ErrorType
        {
            set
            {
                _errorType = value;
                OnPropertyChanged();
            }
        }


        bool _hasAmountError;
        public bool HasAmountError { set { _hasAmountError = value; OnPropertyChanged(); } }
        bool _slFocused;
        bool _tpFocused;
        bool _atPriceFocused;
        public bool SLFocused { set { _slFocused = value; OnPropertyChanged(); } }
        public bool TPFocused { set { _tpFocused = value; OnPropertyChanged(); } }
        public bool AtPriceFocused { set { _atPriceFocused = value; OnPropertyChanged(); } }
        bool _tpHasError;
        /// <summary>
        /// The pending-order checks read _tpHasError directly and skip their TP tests when
        /// CheckSLTPValue has flagged the take-profit.
        /// </summary>
        public bool TPHasError { set { _tpHasError = value; OnPropertyChanged(); } }
        string _tpError;
        public string TPError { set { _tpError = value; OnPropertyChanged(); } }

        bool _slHasError;
        public bool SLHasError { set { _slHasError = value; OnPropertyChanged(); } }

        string _atPriceHelperLabel;
        public string AtPriceHelperLabel { set { _atPriceHelperLabel = value; OnPropertyChanged(); } }
        string _slHelper;
        public string SLHelper { set { _slHelper = value; OnPropertyChanged(); } }
        string _tpHelper;
        public string TPHelper { set { _tpHelper = value; OnPropertyChanged(); } }
        string _slError;
        public string SLError { set { _slError = value; OnPropertyChanged(); } }
        bool _placeOrderDisabled;
        public bool PlaceOrderDisabled { set { _placeOrderDisabled = value; OnPropertyChanged(); } }
        bool _tooLongNumber;
        /// <summary>
        /// Set true when either field text reaches 13 characters, and reset at the start of each
        /// CheckSLTPValue run.
        /// </summary>
        public bool TooLongNumer { set { _tooLongNumber = value; OnPropertyChanged(); } }

        /// <summary>
        /// The number of decimal places for the symbol's prices. It is used as the "F" format
        /// width, as the exponent for StepValue (0.1 to this power) and as the argument passed to
        /// ToPips. Example: 5 gives format "F5" and a step of about 0.00001.
        /// </summary>
        int _PipLocation;
        public int PipLocation { set { _PipLocation = value; OnPropertyChanged(); } }
        int _ValidLotsLocation;
        public int ValidLotsLocation { set { _ValidLotsLocation = value; OnPropertyChanged(); } }
        /// <summary>
        /// The amount the Increase methods add. A double defaults to 0, so until StepValue is set,
        /// for example by CheckSLTPValue, those methods only reformat the current price.
        /// </summary>
        double _StepValue;
        public double StepValue { set { _StepValue = value; OnPropertyChanged(); } }

        bool _isFirstTabSelected;
        public bool IsFirstTabSelected { set { _isFirstTabSelected = value; OnPropertyChanged(); } }

        bool _ComboIsOpened;
        /// <summary>
        /// OpenCloseCombo reads this back through the field, so each call flips the current state
        /// and two calls in a row return to the start.
        /// </summary>
        public bool ComboIsOpened { set { _ComboIsOpened = value; OnPropertyChanged(); } }

        bool _MarketViewVisible;
        public bool MarketViewVisible
        {
            set
            {
                _MarketViewVisible = value;
                OnPropertyChanged();
            }
        }

        bool _EntryViewVisible;
        public bool EntryViewVisible { set { _EntryViewVisible = value; OnPropertyChanged(); } }
        /// <summary>
        /// Resolves the passed symbol to the live instance in the current group, falling back to
        /// the first match across all groups; the symbol's own settings are later read from that
        /// instance.
        /// </summary>
        public AddTradesViewModel(MWSymbol symbol)
        {
            Symbols= App.DMTRepository.CurrentGroup;
            // When CurrentGroup is null, the null-conditional operators leave TradeSymbol null and
            // the search below runs over all groups.
            TradeSymbol = Symbols?.Where(x => x.Symbol == symbol.Symbol)?.FirstOrDefault();
            // Stays null when no group holds the symbol; SetDefaultValues then fails when it reads
            // from _tradeSymbol.
            if (_tradeSymbol == null)
            {
                var firstgroup = App.DMTRepository.Groups;
                // With Groups also null, no search happens and _tradeSymbol stays null.
                if (firstgroup != null)
                {
                    foreach (var gro in firstgroup)
                    {
                        // Keeps the first match found; later groups are skipped once a symbol is
                        // set.
                        if (_tradeSymbol == null)
                            TradeSymbol = gro.Symbols.Where(x => x.Symbol == symbol.Symbol)?.FirstOrDefault();
                    }
                }
            }
            // The commands are built without a canExecute delegate, so CanExecute on each of them
            // is always true and PlaceOrderEnabled is not wired into PlaceOrderCommand here.
            // ExecuteBackButton uses the object-parameter overload.
            BackCommand = new Xamarin.Forms.Command(ExecuteBackButton);
            BuyCommand = new Xamarin.Forms.Command(BuyTrade);
            SellCommand = new Xamarin.Forms.Command(SellTrade);
            PlaceOrderCommand = new Xamarin.Forms.Command(PlaceOrder);
            OpenCloseComboCommand = new Xamarin.Forms.Command(OpenCloseCombo);
        }
        public void OpenCloseCombo()
        {
            // Toggles from the stored field value rather than from any argument.
            ComboIsOpened = !_ComboIsOpened;
        }
        private void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
         }
        public void ChangeHistoryView()
        {
        
        }

        /// <summary>
        /// Fills the lot, SL and TP defaults for the chosen side. SL and TP are only filled when
        /// still empty and the pip count is nonzero, so values the trader typed survive a side
        /// switch.
        /// </summary>
        public void SetDefaultValues(MWSymbol symbol)
        {
            // The lot amount is always replaced with the symbol default, unlike SL and TP. Pip
            // counts and PipValue come from the argument, while Ask, Bid and Pip come from
            // _tradeSymbol. BuyTrade and SellTrade pass _tradeSymbol, so both refer to the same
            // instance there.
            Amount = symbol.DefLotAmount;
            // The buy branch prices from Ask, the other branch from Bid. The side comes from
            // AmountSign, not from Buysell.
            if (AmountSign == "BUY")
            {
                // A zero SLInPips leaves _sl null, and with it the SL helper and error flag
                // unchanged.
                if (_sl == null && symbol.SLInPips != 0)
                {
                    // Buy SL sits below Ask. Example: Ask 1.10500, 20 pips, Pip 0.0001 gives
                    // 1.10300.
                    SL = (_tradeSymbol.Ask - _tradeSymbol.SLInPips * _tradeSymbol.Pip);
                    // The helper shows the pip count and pip value used. The closing " lot=1)" is
                    // appended outside the format call.
                    SLHelper = string.Format("(SL in Pips: {0} , Pip Value = {1}", symbol.SLInPips, symbol.PipValue) + " lot=1)";
                    SLHasError = false;
                }
                if (_tp == null && symbol.TPInPips != 0)
                {
                    // Buy TP sits above Ask. Example: Ask 1.10500, 30 pips, Pip 0.0001 gives
                    // 1.10800.
                    TP = (_tradeSymbol.Ask + _tradeSymbol.TPInPips * _tradeSymbol.Pip);
                    TPHelper = string.Format("(TP in Pips: {0} , Pip Value = {1} ,lot=1)", symbol.TPInPips, symbol.PipValue);
                    TPHasError = false;
                }
            }
            else
            {
                // Any AmountSign other than "BUY", including null, takes this sell-side branch.
                if (_sl == null && symbol.SLInPips != 0)
                {
                    // Sell SL sits above Bid. Example: Bid 1.10480, 20 pips, Pip 0.0001 gives
                    // 1.10680.
                    SL = (_tradeSymbol.Bid + _tradeSymbol.SLInPips * _tradeSymbol.Pip);
                    SLHelper = string.Format("(SL in Pips: {0} , Pip Value = {1}",symbol.SLInPips , symbol.PipValue) + " lot=1)";
                    SLHasError = false;
                }
                if (_tp == null && symbol.TPInPips != 0)
                {

                    // Sell TP sits below Bid. Example: Bid 1.10480, 30 pips gives 1.10180.
                    TP = (_tradeSymbol.Bid - _tradeSymbol.TPInPips * _tradeSymbol.Pip);
                    TPHelper = string.Format("(TP in Pips: {0} , Pip Value = {1} ,lot=1)", symbol.TPInPips, symbol.PipValue);
                    TPHasError = false;
                }
            }
        }
        void ExecuteBackButton(object obj)
        {
            // PopAsync is not awaited, so the method returns before the page is removed. The
            // command argument is ignored.
            Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
        }

        /// <summary>
        /// Buysell 0 means buy and 1 means sell; every validation below branches on this value.
        /// </summary>
        void BuyTrade()
        {
            Buysell = 0;
            // Collapses all SL, TP and pending sections before the defaults are refilled.
            ExpandMenusAsync();
            // SL and TP are filled only while null, so defaults computed for one side stay after
            // switching to the other. _sl and _tp must be cleared to get the other side's
            // defaults.
            SetDefaultValues(_tradeSymbol);
        }

        void SellTrade()
        {
            Buysell = 1;
            ExpandMenusAsync();
            SetDefaultValues(_tradeSymbol);
        }
        private void PlaceOrder()
        {
            // Sends without running any check first. This method does not consult the flags or
            // PlaceOrderEnabled left by the last validation.
            SendOrder();
        }

        /// <summary>
        /// SL and TP are checked first, so the pending-price checks read fresh _tpHasError and SL
        /// state. Tab 1 is buy limit and tab 2 uses CheckAtBuyPrice. Tab 3 is sell limit, and any
        /// other value, including 0, runs the sell-stop check.
        /// </summary>
        public void CheckAtPriceValue()
        {
            // The try covers CheckSLTPValue as well. A parse failure in the SL, TP or amount text
            // therefore also ends up as the entry-price format message.
            try
            {
                CheckSLTPValue();
                switch (_selectedAutomationTab)
                {
                    case 1:
                        CheckAtPriceBuyLimit();
                        break;
                    case 2:
                        CheckAtBuyPrice();
                        break;
                    case 3:
                        CheckAtPriceSellLimit();
                        break;
                    default:
                        CheckAtPriceSellStop();
                        break;
                }
            }
            catch(Exception ex)
            {
                // PlaceOrderEnabled keeps the value it had when the exception was thrown; only the
                // entry-price error flag and label are set here.
                AtPriceHasError = true;
                AtPriceHelperLabel = "Not Valid Format! try valid amount";
            }
        }
        /// <summary>
        /// Steps the price up by one StepValue, rounds it to PipLocation decimals and revalidates.
        /// Example: 1.10500 plus 0.00001 at 5 places shows "1.10501". A null price leaves the sum
        /// null.
        /// </summary>
        public void IncreaseAtPrice()
        {
            double sl      = Convert.ToDouble(_atPrice + Convert.ToDecimal(_StepValue), System.Globalization.CultureInfo.InvariantCulture); 
                   FormatedAtPrice = sl.ToString("F" + Convert.ToInt32(_PipLocation));
            CheckAtPriceValue();
        }
        /// <summary>
        /// Same stepping as the entry price, then revalidates SL and TP together.
        /// </summary>
        public void IncreaseSL()
        {
            double sl      = Convert.ToDouble(_sl + Convert.ToDecimal(_StepValue), System.Globalization.CultureInfo.InvariantCulture); 
                  FormattedSL = sl.ToString("F" + Convert.ToInt32(_PipLocation));
            // Only the SL and TP checks rerun here, not the pending-order check. No catch
            // surrounds them, so a parse exception goes back to the command caller.
            CheckSLTPValue();
        }
        /// <summary>
        /// Mirrors IncreaseSL for the take-profit, writing FormattedTP and rerunning the same SL
        /// and TP checks.
        /// </summary>
        public void IncreaseTP()
        {
            double sl      = Convert.ToDouble(_tp + Convert.ToDecimal(_StepValue), System.Globalization.CultureInfo.InvariantCulture); 
                    FormattedTP = sl.ToString("F" + Convert.ToInt32(_PipLocation));

            CheckSLTPValue();
        }
        /// <summary>
        /// Resets every error flag first, then runs these checks in order: length, decimals, side
        /// of market, minimum distance, SL versus TP ordering and total price. Later steps can
        /// overwrite the flags set by earlier ones.
        /// </summary>
        void CheckSLTPValue()
        {
            HasError          = false;
            SLHasError        = false;
            AtPriceHasError   = false;
            TPHasError        = false;
            HasAmountError    = false;
            TPError           = String.Empty;
            SLError           = String.Empty;
            PlaceOrderEnabled = true;
            IsSLOrderValid    = true;
            IsTPOrderValid    = true;
            TooLongNumer      = false;
            // These locals record the length failures. The later SL, TP and ordering passes test
            // them instead of the public flags, which are rewritten along the way.
            bool isSlerror    = false;
            bool isTPerror    = false;
            // A text of 13 or more characters, decimal point included, is rejected; isTPerror then
            // skips the TP checks below.
            if (FormattedTP != string.Empty)
            {
                if (FormattedTP.Length >= 13)
                {
                    PlaceOrderEnabled = false;
                    TPHasError = true;
                    IsTPOrderValid = false;
                    HasError = true;
                    TooLongNumer = true;
                    isTPerror = true;
                    TPHelper = $"Take Profit amount is too long; try less digits (12 max) ";
                }
            }
            if (FormattedSL != string.Empty)
            {
                // Example: "0.12345678901" has 13 characters and is rejected, while "1.2345678901"
                // has 12 and passes.
                if (FormattedSL.Length >= 13)
                {
                    SLHasError = true;
                    IsSLOrderValid = false;
                    HasError = true;
                    PlaceOrderEnabled = false;
                    isSlerror = true;
                    TooLongNumer = true;
                    SLHelper = $"Stop loss amount is too long; try less digits (12 max) ";
                }
            }
            // The order value uses Ask for a buy and Bid for a sell. Example: 0.5 lots at 1.10500
            // gives 0.5525. It feeds the tolerance part of the premium estimates.
            double total_amount;
            if (Buysell == 0)
                total_amount = Convert.ToDouble(_amount) * Convert.ToDouble(Ask);
            else
                total_amount = Convert.ToDouble(_amount) * Convert.ToDouble(Bid);
            
            if (FormattedSL != string.Empty && isSlerror == false)
            {
                // Turns placing back on at the start of the SL pass, including after a TP length
                // failure above.
                PlaceOrderEnabled = true;
                // Counts the characters after the last '.' of _sl as text; a value with no point
                // is measured whole. More than 6 returns at once, and the TP and ordering checks
                // are then skipped.
                string formatted_sl = _sl?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "";
                // A decimal keeps its scale in ToString. So 1.1000000 counts 7 digits after the
                // point and is rejected, while 1.103 counts 3 and passes.
                string secondbrant  = formatted_sl.Split('.').LastOrDefault();
                if (secondbrant.Length > 6)
                {
                    SLError    = "You Cannot Send Value With More Than 6 Numbers After Decimal Point";
                    SLHasError = true;
                    HasError   = true;
                    // Returning here also skips the ':-' total test and the fallback estimate text
                    // at the end of the method.
                    return;
                }
                SLError    = string.Empty;
                SLHasError = false;
                SLHelper   = string.Empty;
                HasError   = false;
                // Prices are cut down, never rounded up, to 4 decimals and then padded to
                // PipLocation places. Example: 1.234567 becomes 1.2345 and then "1.23450" at 5
                // places.
                FormattedSL = (Math.Floor(Convert.ToDouble(FormattedSL) * 10000)/
                                         10000).ToString("F" + Convert.ToInt32(_PipLocation));           
                // The side tests use the stored _sl, not the FormattedSL text rewritten just
                // above.
                double sl = Math.Floor(Convert.ToDouble(_sl) * 10000) / 10000;
                // A buy SL at or above Bid, or a sell SL at or below Ask, would trigger at once.
                // This only warns and leaves the order valid.
                if ((Buysell == 0 && sl >= Bid) || (Buysell == 1 && sl <= Ask))
                {
                    SLError      = "By Current Values SL will be activated Immediately";
                    IsSLOrderValid    = true;
                    HasError     = false;
                }
                // An SL exactly equal to the quote also matches this test, so the order is marked
                // invalid after the warning above.
                if ((Buysell == 0 && sl <= Bid) || (Buysell == 1 && sl >= Ask))
                {
                    string Label = (Buysell == 0) ? "Buying price" : "Selling price";
                    string Operator = (Buysell == 0) ? ">" : "<";
                    // Estimated premium = order value times StopLossPercent/100, plus Bid times
                    // lots times PlaceOrderPercent/100. Bid is used for both sides.
                    double Tolerence = total_amount * (StopLossPercent / 100);
                    double premiumPercent = (Bid * Convert.ToDouble(_amount)) * (PlaceOrderPercent / 100);
                    double sl_prem = premiumPercent + Tolerence;
                    SLHelper = string.Format("{0}: (SL must be {1} and be legal SL) With current rate StopLoss must Away at least {2} Pips ({3} {4})",Label,Operator,VL_Label,StopLoss,MarginCurrency);
                    // This writes FormatedVLMessage, which is a different member from
                    // FormattedVLMessage, the one the fallback at the end of the method tests.
                    FormatedVLMessage  = string.Format("(Estimated {0} Amount = {1}" + MarginCurrency + ")", VL_Label, Math.Round(sl_prem, 2));
                    SLLegalColor       = Xamarin.Forms.Color.Red;
                    IsSLOrderValid     = false;
                    HasError           = true;
                    PlaceOrderEnabled  = false;
                }
            }
            else
            {
                SLHelper = string.Empty;            
            }
            // The TP pass repeats the SL steps, with the two side tests swapped and the TP texts
            // and flags in place of the SL ones.
            if (FormattedTP != string.Empty && isTPerror == false)
            {
                PlaceOrderEnabled = true;
                string formatted_tp = _tp?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "";
                string secondbrant  = formatted_tp.Split('.').LastOrDefault();
                if (secondbrant.Length > 6)
                {
                    TPError    = "You Cannot Send Value With More Than 6 Numbers After Decimal Point";
                    TPHasError = true;
                    HasError   = true;
                    // Any SL results stay in place. The side blocks, ordering checks and
                    // end-of-method tests are skipped.
                    return;
                }
                TPError     = string.Empty;
                TPHasError  = false;
                TPHelper    = string.Empty;
                HasError    = false;
                FormattedTP = (Math.Floor(Convert.ToDouble(FormattedTP)* 10000)/10000).ToString("F" + Convert.ToInt32(_PipLocation)); 
                              
                               
                double tp = Math.Floor(Convert.ToDouble(_tp) * 10000) / 10000;
                // A buy TP at or below Bid, or a sell TP at or above Ask, would fill at once. This
                // only warns.
                if ((Buysell == 0 && tp <= Bid) || (Buysell == 1 && tp >= Ask))
                {
                    TPError    = "By current Values TP will be activated immediately";
                    IsTPOrderValid = true;
                    HasError   = false;
                }
                // As with SL, a TP equal to the quote matches both tests and ends invalid.
                if ((Buysell == 0 && tp >= Bid) || (Buysell == 1 && tp <= Ask))
                {
                    string Label = (Buysell == 0) ? "Buying price" : "Selling price";
                    string Operator = (Buysell == 0) ? "<" : ">";
                    double Tolerence = total_amount * (StopLossPercent / 100);
                    double premiumPercent = (Bid * Convert.ToDouble(_amount)) * (PlaceOrderPercent / 100);
                    double tp_prem = premiumPercent + Tolerence;
                    TPHelper = string.Format("{0}: (TP must be {1} and be legal SL) With current rate StopLoss must Away at least {2} Pips ({3} {4})", Label, Operator,VL_Label, StopLoss, MarginCurrency);
                    FormatedVLMessage = string.Format("(Estimated {0} Amount = {1}" + MarginCurrency + ")", VL_Label, Math.Round(tp_prem, 2));
                    TPLegalColor      = Xamarin.Forms.Color.Red;
                    IsTPOrderValid    = false;
                    HasError          = true;
                    PlaceOrderEnabled = false;
                }
            }
            else
            {
                TPHelper = string.Empty;
            }
            // Buy side: the SL distance in pips is compared with StopLoss. The distance text is
            // measured from Bid, truncated to 4 decimals.
            if(Buysell == 0)
            {
                // Skipped when the SL side test above marked the order invalid or the SL text was
                // too long, since both leave IsSLOrderValid false.
                if(FormattedSL != string.Empty && IsSLOrderValid ==true)
                {
                // Same estimate formula as in the side test, recomputed locally from total_amount,
                // Bid and the two percentages.
                double Tolerence = total_amount*(StopLossPercent/100);
                double premiumPercent = (Bid * Convert.ToDouble(_amount)) * (PlaceOrderPercent / 100);
                double sl_prem = premiumPercent + Tolerence;
           
                // Reads the already truncated FormattedSL text rather than _sl.
                double sl        = Math.Floor(Convert.ToDouble(FormattedSL) * 10000)/
                                              10000;;
                double asked     = Math.Floor(Convert.ToDouble(Bid) * 10000) / 10000;
               
                // ToPips receives the SL price alone, not its gap from asked, and the result is
                // compared with StopLoss below.
                double distance_from_ask = ToPips(sl,_PipLocation);
                  
                // Shows the truncated gap from Bid to five decimals. Example: Bid 1.1048 and SL
                // 1.1030 show 0.00180.
                FormatedVLMessage        = $"(Stop Loss has to be {(asked - sl):N5}) away from ask: Minimum Amount = ({sl_prem} $)";
                // Strictly fewer pips than StopLoss fails; exactly StopLoss passes.
                if(distance_from_ask != StopLoss && distance_from_ask < StopLoss)
                {
                    // sl is already floored to 4 decimals, so flooring again gives the same number
                    // and the suggested text equals the current one.
                    double vl = Convert.ToDouble(Math.Floor(sl * 10000) / 10000);
                    FormattedSL = vl.ToString("F" + Convert.ToInt32(_PipLocation));
                    SLError = $"Stop loss has to be {(asked - vl):N5} away from ask; ({StopLoss}) pips away with a minimum premium of {sl_prem}";
                    SLLegalColor = Xamarin.Forms.Color.Red;
                    IsSLOrderValid = false;
                    HasError          = true;
                    PlaceOrderEnabled = false;
                }
                    else
                    {
                         double s = Convert.ToDouble(Math.Floor(sl * 10000) / 10000);
                         FormattedSL = s.ToString("F" + Convert.ToInt32(_PipLocation));
                        IsSLOrderValid = true;
                        HasError = false;
                        PlaceOrderEnabled = true;
                        // The estimate text is written only when the SL lies below the truncated
                        // Bid.
                        if (sl < asked)
                        {
                              FormattedVLMessage = $"(Estimated Premium Amount = {Math.Round(sl_prem,5)} $ )";
                        }
                    }
                }
                if (FormattedTP != string.Empty && IsTPOrderValid == true)
                {
                    double Tolerence = total_amount*(StopLossPercent/100);
                    double premiumPercent = (Bid * Convert.ToDouble(_amount)) * (PlaceOrderPercent / 100);
                    double tp_prem = premiumPercent + Tolerence;
                    double tp        = Math.Floor(Convert.ToDouble(FormattedTP) * 10000) / 10000;
                    double asked     = Math.Floor(Convert.ToDouble(Bid) * 10000) / 10000;
                    // As for SL, the pip value comes from the TP price alone, not from its gap to
                    // the quote.
                    double distance_from_ask = ToPips(tp, _PipLocation);
                     FormattedTP = tp.ToString("F" + Convert.ToInt32(_PipLocation));
                     

                    // TP fails when its distance is at or below StopLoss, so equality fails here,
                    // unlike SL. The suggested value adds 0.01 before truncating.
                    if (distance_from_ask <= StopLoss)
                    {
                        // The suggestion is about 0.01 higher before the 4-decimal floor; for
                        // example, 1.1080 becomes 1.1180, which is 100 steps of 0.0001.
                        double vl = Convert.ToDouble(Math.Floor((tp + 0.01) * 10000) / 10000);
                              FormattedTP = vl.ToString("F" + Convert.ToInt32(_PipLocation));
                        TPError = $"TP has to be {(asked - vl):N5} away from ask: ({StopLoss}) pips away with a minimum premium of {tp_prem}";
                        TPLegalColor = Xamarin.Forms.Color.Red;
                        IsTPOrderValid = false;
                        HasError = true;
                        PlaceOrderEnabled = false;
                    }
                    else
                    {
                        double s = Convert.ToDouble(Math.Floor(tp * 10000) / 10000);
                                FormattedTP = s.ToString("F" + Convert.ToInt32(_PipLocation));
                  
                        IsTPOrderValid = true;
                        HasError = false;
                        PlaceOrderEnabled = true;
                        // The estimate text is written only when the TP lies above the truncated
                        // Bid.
                        if (tp > asked)   
                        {
                            FormattedVLMessage = $"(Estimated {VL_Label} Amount = {Math.Round(tp_prem, 5)} $)";
                           
                        }
                    }
                }
            }
            // Sell side clears the estimate first and measures both distances from Ask rather than
            // Bid.
            if (Buysell == 1)
            {
                // Cleared so the sell side starts with no estimate. If neither sell pass writes
                // one, the fallback at the end of the method fills it.
                FormattedVLMessage = string.Empty;
                if (FormattedSL != string.Empty && IsSLOrderValid == true)
                {
                    
                    double Tolerence = total_amount * (StopLossPercent / 100);
                    double premiumPercent = (Bid * Convert.ToDouble(_amount)) * (PlaceOrderPercent / 100);
                    double sl_prem = premiumPercent + Tolerence;
                    double sl = Math.Floor(Convert.ToDouble(FormattedSL) * 10000) / 10000;
                    double asked = Math.Floor(Convert.ToDouble(Ask) * 10000) / 10000;
                    double distance_from_ask = ToPips(sl, _PipLocation);
                   
                    // The sell variant writes FormattedVLMessage. Its gap asked minus sl is
                    // negative when the SL is above Ask; for example, Ask 1.1050 and SL 1.1070
                    // show -0.00200.
                    FormattedVLMessage          = $"(Stop Loss has to be {(asked - sl):N5} away from ask: Minimum Amount = ({sl_prem})";

                    if (distance_from_ask != StopLoss && distance_from_ask < StopLoss)
                    {
                        double vl         = Convert.ToDouble(Math.Floor(sl * 10000) / 10000);
                               FormattedSL = vl.ToString("F" + Convert.ToInt32(_PipLocation));
                        SLError           = $"Stop loss has to be {(asked - vl):N5} away from ask; ({StopLoss}) pips away with a minimum premium of {sl_prem}";
                        SLLegalColor      = Xamarin.Forms.Color.Red;
                        IsSLOrderValid    = false;
                        HasError          = true;
                        PlaceOrderEnabled = false;
                    }
                    else
                    {
                        double s = Convert.ToDouble(Math.Floor(sl * 10000) / 10000);
                                FormattedSL = s.ToString("F" + Convert.ToInt32(_PipLocation));
                        IsSLOrderValid    = true;
                        HasError          = false;
                        PlaceOrderEnabled = true;
                        // The estimate text is written only when the SL lies above the truncated
                        // Ask.
                        if (sl > asked)
                        {
                            FormattedVLMessage = $"(Estimated Premium Amount = {Math.Round(sl_prem, 5)} $ )";
                        }
                    }
                }
                if (FormattedTP != string.Empty && IsTPOrderValid == true)
                {
                    
                    double tp                 = Math.Floor(Convert.ToDouble(FormattedTP) * 10000) / 10000;
                    double asked              = Math.Floor(Convert.ToDouble(Ask) * 10000) / 10000;
                    double distance_from_ask  = ToPips(tp, _PipLocation);
                    // FormattedTP is rewritten to the truncated value before the distance test
                    // decides.
                    FormattedTP = tp.ToString("F" + Convert.ToInt32(_PipLocation));
                    double Tolerence          = total_amount * (StopLossPercent / 100);
                    double premiumPercent     = (Bid * Convert.ToDouble(_amount))*(PlaceOrderPercent/100);
                    double tp_prem            = premiumPercent + Tolerence;

                    // The sell TP suggestion keeps the same truncated value, without the 0.01
                    // added on the buy side.
                    if (distance_from_ask <= StopLoss)
                    {
                        double vl         = Convert.ToDouble(Math.Floor(tp * 10000) / 10000);
                               FormattedTP = vl.ToString("F" + Convert.ToInt32(_PipLocation));
                        TPError           = $"TP has to be {(asked - vl):N5} away from ask = ({StopLoss}) pips away with a minimum premium of {tp_prem}";
                        TPLegalColor      = Xamarin.Forms.Color.Red;
                        IsTPOrderValid    = false;
                        HasError          = true;
                        PlaceOrderEnabled = false;
                    }
                    else
                    {
                        double s = Convert.ToDouble(Math.Floor(tp * 10000) / 10000);
                              FormattedTP = s.ToString("F" + Convert.ToInt32(_PipLocation));
                        IsTPOrderValid    = true;
                        HasError          = false;
                        PlaceOrderEnabled = true;
                        if (tp > asked)
                        {
                            FormattedVLMessage = $"(Estimated {VL_Label} Amount = {Math.Round(tp_prem, 5)} $)";
                           
                        }
                    }
                }
            }

            // Ordering checks run only when neither field failed the length test. A buy needs SL
            // at or below TP; a sell needs SL at or above TP.
            if ((isSlerror == false ) && (isTPerror == false))
            {
                // Both texts are parsed with Convert.ToDecimal in the current culture. Example for
                // a buy: SL 1.1030 with TP 1.1080 passes, while SL 1.1090 with TP 1.1080 sets both
                // errors.
                if (FormattedSL != string.Empty && FormattedTP != string.Empty)
                {
                    if (Buysell == 0)
                    {
                        if (Convert.ToDecimal(FormattedSL) > Convert.ToDecimal(FormattedTP))
                        {
                            // Disables placing and marks both fields; the shared "Prices Error"
                            // text replaces both helpers.
                            PlaceOrderEnabled = false;
                            SLHasError = true;
                            TPHasError = true;
                            SLHelper = "Prices Error";
                            TPHelper = "Prices Error";
                            HasError = true;
                        }
                        else
                        {
                            SLHasError = false;
                            TPHasError = false;
                            HasError = false;
                        }
                    }
                    else
                    {
                        if (Convert.ToDecimal(FormattedSL) < Convert.ToDecimal(FormattedTP))
                        {
                            PlaceOrderEnabled = false;
                            SLHasError = true;
                            TPHasError = true;
                            SLHelper = "Prices Error";
                            TPHelper = "Prices Error";
                            HasError = true;
                        }
                        else
                        {
                            SLHasError = false;
                            TPHasError = false;
                            HasError = false;
                        }
                    }
                }
                // With both fields empty, nothing blocks the order.
                if (string.IsNullOrEmpty(FormattedSL) && string.IsNullOrEmpty(FormattedTP))
                {
                    SLHasError = false;
                    TPHasError = false;
                    HasError = false;
                    PlaceOrderEnabled = true;
                }
                // _sl is nullable, so its ToString is empty only when null; TP must have text too.
                if (string.IsNullOrEmpty(_sl.ToString()) == false && string.IsNullOrEmpty(FormattedTP) == false)
                {
                    // One step is 10^-PipLocation, e.g. 0.00001 at 5 places. SL is compared after
                    // adding one step, so an SL one step below TP on a buy now counts as an
                    // ordering error.
                    StepValue = Math.Pow(0.1, Convert.ToDouble(_PipLocation));
                    // Flooring to 4 decimals drops a step smaller than 0.0001. At 5 places,
                    // 1.10300 plus 0.00001 is 1.10301, which floors back to 1.1030.
                    double sl         = Math.Floor((Convert.ToDouble(_sl) + _StepValue) * 10000) / 10000;
                    // This rewrites the shown SL one step higher on every run that reaches here.
                    FormattedSL = sl.ToString("F" + Convert.ToInt32(_PipLocation));
                    if (Buysell == 0)
                    {
                        // The stepped SL is compared with the TP text as doubles. On a buy, an SL
                        // above TP sets both errors and disables placing.
                        if (sl > Convert.ToDouble(FormattedTP))
                        {
                            PlaceOrderEnabled = false;
                            SLHasError = true;
                            TPHasError = true;
                            SLHelper = "Prices Error";
                            TPHelper = "Prices Error";
                            HasError = true;
                        }
                        else
                        {
                            SLHasError = false;
                            TPHasError = false;
                            HasError = false;
                        }
                    }
                    else
                    {
                        if (sl < Convert.ToDouble(FormattedTP))
                        {
                            PlaceOrderEnabled = false;
                            SLHasError = true;
                            TPHasError = true;
                            SLHelper = "Prices Error";
                            TPHelper = "Prices Error";
                            HasError = true;
                        }
                        else
                        {
                            SLHasError = false;
                            TPHasError = false;
                            HasError = false;
                        }
                    }
                }
                // Repeats the SL distance check from Bid for both sides once both fields are set.
                // It clears the flags only when the SL is below TP.
                if (string.IsNullOrEmpty(_sl.ToString()) == false && string.IsNullOrEmpty(FormattedTP) == false)
                {
                    double Tolerence = total_amount * (StopLossPercent / 100);
                    double premiumPercent = (Bid * Convert.ToDouble(_amount)) * (PlaceOrderPercent / 100);
                    double sl_prem = premiumPercent + Tolerence;
                    // This pass uses the stored _sl without the step added above.
                    double sl        = Math.Floor((Convert.ToDouble(_sl)) * 10000) / 10000;
                    double asked     = Math.Floor(Convert.ToDouble(Bid) * 10000) / 10000;
                   
                    double distance_from_ask = ToPips(sl,_PipLocation);
                    FormatedVLMessage = $"(Stop Loss has to be {(asked - sl):N5} away from ask: Minimum Amount = ({sl_prem} $)";
                    if (distance_from_ask != StopLoss && distance_from_ask < StopLoss)
                    {
                        double vl = Convert.ToDouble(Math.Floor(sl * 10000) / 10000);
                        FormattedSL = vl.ToString("F" + Convert.ToInt32(_PipLocation));
                        SLError = $"Stop loss has to be {(asked - vl):N5} away from ask; ({StopLoss}) pips away with a minimum premium of {sl_prem}";
                        SLLegalColor = Xamarin.Forms.Color.Red;
                        IsSLOrderValid = false;
                        HasError = true;
                        PlaceOrderEnabled = false;
                    }
                    else
                    {
                        double s = Math.Floor(sl * 10000) / 10000;
                        FormattedSL = s.ToString("F" + Convert.ToInt32(_PipLocation));
                        var newsl           = Convert.ToDouble(FormattedSL);
                        // On a sell, where a passing SL sits above TP, this branch leaves the
                        // flags from the ordering step as they were.
                        if (newsl < Convert.ToDouble(_tp))
                        {
                            SLHasError = false;
                            TPHasError = false;
                            HasError = false;
                            HasError = false;
                        }
                    }
                }
            }
           
            // Compared with "" rather than IsNullOrEmpty; a null field text does not reach this
            // reset.
            if (FormattedSL == "" && FormattedTP == "")
            {
                SLHasError = false;
                TPHasError = false;
                HasError = false;
                PlaceOrderEnabled = true;
               
            }
            // A total that contains ":-" disables placing, whatever the checks above decided.
            if (TotalPriceShow.Contains(":-"))
            {
                PlaceOrderEnabled = false;
            }
             // Falls back to a fixed 25% notice when no estimate was produced.
             FormattedVLMessage = string.IsNullOrEmpty(FormattedVLMessage) ? $"(Estimated {VL_Label} Amount = undefined) : Place Order Greater than {25}% of {VL_Label}": FormattedVLMessage;
             
        }
      
        /// <summary>
        /// Later checks overwrite AtPriceHelperLabel, so the last matching rule wins; the spread
        /// notice at 20 pips or more is checked last.
        /// </summary>
        private void CheckAtBuyPrice()
        {
            try
            {
            
                // Resets the entry-price flag and re-enables placing before the tests, so a run
                // that throws ends with these reset values.
                AtPriceHasError = false;
                PlaceOrderEnabled = true;
                // When _atPrice is null, .Value throws here before the null test below. The empty
                // catch then ends the method with the reset values.
                var distanceBetweenMarketPrice = ToPips(_atPrice.Value, _PipLocation);

                // Price gaps are counted in units of 0.01 and floored. Example: a gap of 0.25
                // gives 25.
                var distanceWithSL = Math.Floor((Convert.ToDouble(_sl) - Convert.ToDouble(_atPrice.Value)) / 0.01);
                // Example: an entry of 1.1060 over a Bid of 1.1048 is a gap of 0.0012. That gives
                // 0.12 and floors to 0, so the test above 50 below needs a gap of at least 0.51.
                var distanceAtPriceWithMarket = Math.Floor((Convert.ToDouble(_atPrice.Value) - Convert.ToDouble(Bid)) / 0.01);
                if (_atPrice != null)
                {
                    // A pip distance equal to SpreadPips blocks the order through
                    // MarketPriceError, while AtPriceHasError stays false.
                    if (distanceBetweenMarketPrice == SpreadPips)
                    {
                        AtPriceHelperLabel = "AtPrice and MarketPrice is equal please update As per SpreadPips";
                        MarketPriceHelper = "";
                        PlaceOrderEnabled = false;
                        AtPriceHasError = false;
                        MarketPriceError = true;
                    }
                    else
                    {
                        MarketPriceError = false;
                        MarketPriceHelper = "";
                    }
                    // TP tests run only when FormattedTP has text and CheckSLTPValue left the
                    // take-profit unflagged.
                    if (FormattedTP != "" && _tpHasError == false)
                    {
                        if (_atPrice.Value > Convert.ToDecimal(_tp))
                        {
                            AtPriceHelperLabel = "AtPrice is above TP it should be below TP";
                            TPHelper = "";
                            AtPriceHasError = true;
                            TPHasError = false;
                        }
                    }
                    if (_sl != null)
                    {
                        // Placing is blocked when an SL is set and the entry is at or below Bid;
                        // the check below also blocks an entry at or below Bid.
                        if (_atPrice.Value <= Convert.ToDecimal(Bid))
                        {
                            PlaceOrderEnabled = false;
                        }
                        if (_atPrice.Value <= Convert.ToDecimal(_sl))
                        {
                            PlaceOrderEnabled = false;
                            AtPriceHelperLabel = "AtPrice is under SL,it should be above SL";
                            AtPriceHasError = true;
                        }
                        else
                        {
                            if (distanceWithSL > 30)
                            {
                                AtPriceHelperLabel = $"Distance Between AtPrice and SL more than 30 pips:({distanceWithSL} Pips)";
                                AtPriceHasError = false;
                            }
                        }
                    }
                    // Runs whether or not an SL is set, and its label overwrites the SL labels set
                    // just above. Example: an entry of 1.1048 with a Bid of 1.1048 suggests
                    // 1.1049.
                    if (_atPrice.Value <= Convert.ToDecimal(Bid))
                    {
                        decimal val = _atPrice.Value;
                        // Suggests one 0.0001 step above the entered price.
                        decimal newvalue = Convert.ToDecimal(val + 0.0001m);
                        AtPriceHelperLabel = $"AtPrice is never under MarketPrice (Try equal or above {newvalue}) ";
                        PlaceOrderEnabled = false;
                        AtPriceHasError = true;
                    }
                    else
                    {
                        if (distanceAtPriceWithMarket > 50)
                        {
                            // The label prints the entry's own pip value, not the floored gap
                            // tested here.
                            AtPriceHelperLabel = $"Distance Between AtPrice and MarketPrice more than 50 pips:({ToPips(_atPrice.Value, _PipLocation)} Pips)";
                            AtPriceHasError = false;
                        }
                    }
                    if (SpreadPips >= 20)
                    {
                        AtPriceHelperLabel = $"Spread Pips More Than 20 ({SpreadPips} Pips)";
                        AtPriceHasError = false;
                    }
                }
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Buy-limit check: the entry must be above SL. The TP test only runs inside the SL failure
        /// branch.
        /// </summary>
        private void CheckAtPriceBuyLimit()
        {
            try
            {
            
                AtPriceHasError = false;
                PlaceOrderEnabled = true;
                // Unlike CheckAtBuyPrice, this method tests for null before reading the value, so
                // a null entry price leaves only the reset flags.
                if (_atPrice != null)
                {
                    
                    // The entry price's pip value, not a gap, is compared with SpreadPips.
                    // Equality blocks placing through MarketPriceError.
                    if (ToPips(_atPrice.Value,_PipLocation) == SpreadPips)
                    {
                        AtPriceHelperLabel = "AtPrice and MarketPriceError is equal please update As per SpreadPips";
                        MarketPriceHelper = "";
                        PlaceOrderEnabled = false;
                        AtPriceHasError = false;
                        MarketPriceError = true;
                    }
                    else
                    {
                        MarketPriceError = false;
                        MarketPriceHelper = "";
                    }

                    if (_sl != null)
                    {
                        if (_atPrice.Value <= Convert.ToDecimal(_sl))
                        {
                            AtPriceHelperLabel = "AtPrice is under SL,it should be above SL";
                            AtPriceHasError = true;
                            PlaceOrderEnabled = false;
                            if (FormattedTP != "" && _tpHasError == false)
                            {
                                // The pip difference is divided by 0.1, so 3 pips read as 30.
                                var tpdistance = Math.Floor((Convert.ToDouble(_atPrice).ToPips(_PipLocation) - Convert.ToDouble(_tp).ToPips(_PipLocation))) / 0.1;
                                // An entry at or above TP blocks placing. Below TP, a scaled gap
                                // under StopLoss only warns.
                                if (_atPrice.Value >= Convert.ToDecimal(_tp))
                                {
                                    AtPriceHelperLabel = "AtPrice is above TP it should be Under TP";
                                    TPHelper = "";
                                    AtPriceHasError = true;
                                    TPHasError = false;
                                    PlaceOrderEnabled = false;
                                }
                                else if(tpdistance < StopLoss)
                                {
                                    TPHelper = $"TP Distance from At Price is {tpdistance} Would be Inactivated";
                                    TPHasError = false;
                                }
                            }
                        }
                        else
                        {
                            // The pip difference is divided by 0.01, so 3 pips read as 300. This
                            // only sets a warning and never blocks.
                            var distancebetweenslandprice = Math.Floor((Convert.ToDouble(_atPrice).ToPips(_PipLocation) - Convert.ToDouble(_sl).ToPips(_PipLocation))) / 0.01;
                            if (distancebetweenslandprice < StopLoss)
                            {
                                SLHelper = $"Distance from SL is {distancebetweenslandprice} so would be InActivated";
                                AtPriceHasError = false;
                                PlaceOrderEnabled = true;
                                SLHasError = false;
                            }
                        }
                    }

                   
                }
            }
            catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// Sell-limit check without a try block; exceptions reach the catch in CheckAtPriceValue.
        /// </summary>
        private void CheckAtPriceSellLimit()
        {

          
                AtPriceHasError = false;
                PlaceOrderEnabled = true;
                if (_atPrice != null)
                {
                    if (ToPips(_atPrice.Value,_PipLocation) == SpreadPips)
                    {
                        AtPriceHelperLabel = "AtPrice and MarketPriceError is equal please update As per SpreadPips";
                        PlaceOrderEnabled = false;
                        MarketPriceHelper = "";
                        AtPriceHasError = false;
                        MarketPriceError = true;
                    }
                    else
                    {
                        MarketPriceError = false;
                        MarketPriceHelper = "";
                    }

                    if (_sl != null)
                    {

                        // The entry must be strictly below SL; an entry equal to SL is rejected.
                        if (_atPrice.Value >= Convert.ToDecimal(_sl))
                        {

                            AtPriceHelperLabel = "AtPrice is Above SL,it should be below SL";
                            AtPriceHasError = true;
                            PlaceOrderEnabled = false;
                        }
                        else
                        {
                            // This gap is not floored, unlike the buy checks, so fractional values
                            // reach the range test below.
                            var distancebetweenslandprice = Convert.ToDouble(_atPrice.Value.ToPips(_PipLocation) -Convert.ToDouble(_sl).ToPips(_PipLocation)) / 0.01;
                            // Warns only for a positive scaled gap under 30; the order stays
                            // placeable.
                            if (distancebetweenslandprice < 30 && distancebetweenslandprice > 0)
                            {
                                SLHelper        = $"Distance from SL is {distancebetweenslandprice} so would be InActivated";
                                AtPriceHasError = false;
                                PlaceOrderEnabled = true;
                                SLHasError      = false;
                            }
                        }
                    }


                    if (FormattedTP != "" && _tpHasError == false)
                    {
                        // An entry at or below TP blocks only when the scaled gap is 30 or more; a
                        // smaller gap only warns.
                        if (_atPrice.Value <= Convert.ToDecimal(_tp))
                        {
                            var tpdistance = Math.Floor((Convert.ToDouble(_tp).ToPips(_PipLocation) - Convert.ToDouble(_atPrice).ToPips(_PipLocation))) / 0.1;
                            // Compares with a fixed 30, where the buy-limit and sell-stop checks
                            // use StopLoss.
                            if (tpdistance < 30)
                            {
                                TPHelper = $"TP Distance from At Price is {tpdistance} Would be Inactivated";
                                TPHasError = false;
                            }
                            else
                            {
                                AtPriceHelperLabel = "AtPrice is under TP it should be Above to TP";
                                TPHelper = "";
                                AtPriceHasError = true;
                                TPHasError = false;
                                PlaceOrderEnabled = false;
                            }
                            
                        }
                    }
                }
        }
        /// <summary>
        /// Sell-stop check: the entry must not be below SL. A TP below the entry only warns when
        /// its scaled gap is under StopLoss, and blocks otherwise.
        /// </summary>
        private void CheckAtPriceSellStop()
        {
            // There is no try block here. As the default branch, this method's exceptions reach
            // the catch in CheckAtPriceValue.
            AtPriceHasError = false;
            PlaceOrderEnabled = true;
            if (_atPrice != null)
            {
                // A SpreadPips match turns placing off. The SL-distance warning below sets it true
                // again, while the other SL and TP tests can only block.
                if (ToPips(_atPrice.Value,_PipLocation) == SpreadPips)
                {
                    AtPriceHelperLabel = "AtPrice and MarketPrice is equal please update As per SpreadPips";
                    PlaceOrderEnabled = false;
                    MarketPriceHelper = "";
                    AtPriceHasError = false;
                    MarketPriceError = true;
                }
                else
                {
                    MarketPriceError = false;
                    MarketPriceHelper = "";
                    // A pip distance above SpreadPips is an allowed case and only shows an
                    // informational label.
                    if (ToPips(_atPrice.Value,_PipLocation)> SpreadPips)
                    {
                        AtPriceHelperLabel = $" At Price Bigger More Than Spread ({ToPips(_atPrice.Value,_PipLocation)}) Pips";
                        PlaceOrderEnabled = true;
                        MarketPriceHelper = "";
                        AtPriceHasError = false;
                        MarketPriceError = false;
                    }
                }

                if (_sl != null)
                {

                    // Only an entry strictly below SL blocks; an entry equal to SL passes, unlike
                    // in the sell-limit check.
                    if (_atPrice.Value < Convert.ToDecimal(_sl))
                    {

                        AtPriceHelperLabel = "AtPrice is Under SL,it should be above SL";
                        AtPriceHasError = true;
                        PlaceOrderEnabled = false;
                    }
                    else
                    {
                        // Here the raw price gap is divided by 0.1 with no pip conversion.
                        // Example: a gap of 0.5 floors to 0.
                        var distancebetweenslandprice = Math.Floor((Convert.ToDouble(_atPrice) - Convert.ToDouble(_sl))) / 0.1;
                        if (distancebetweenslandprice < StopLoss)
                        {
                            SLHelper = $"Distance from SL is {distancebetweenslandprice} so would be InActivated";
                            AtPriceHasError = false;
                            PlaceOrderEnabled = true;
                        }
                    }
                }

                if (FormattedTP != "" && _tpHasError == false)
                {
                    // Computed before the side test and used only when the entry is above TP.
                    var tpdistance = Math.Floor((Convert.ToDouble(_atPrice).ToPips(_PipLocation) - Convert.ToDouble(_tp).ToPips(_PipLocation))) / 0.1;

                    // An entry at or below TP sets no message and does not block.
                    if (_atPrice.Value > Convert.ToDecimal(_tp))
                    {
                        if (tpdistance < StopLoss)
                        {
                            TPHelper = $"TP Distance from At Price is {tpdistance} Would be Inactivated";
                            TPHasError = false;
                        }
                        else
                        {
                            AtPriceHelperLabel = "AtPrice is Above TP it should be Under to TP";
                            TPHelper = "";
                            AtPriceHasError = true;
                            TPHasError = false;
                            PlaceOrderEnabled = false;
                        }
                    }
                }
            }
        }
    }
}
