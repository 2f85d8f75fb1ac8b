/*
 * Backs a modal screen that edits a pending order's trigger price (TP, shown against the order's
 * close price) and its stop loss (SL), and shows live bid and ask prices. FillData copies the
 * order into bound string properties and matches it to shared symbol data in BaseVM. Every TP or
 * SL assignment runs CheckTPValue or CheckSLValue, which store the parsed decimal in TPvalue or
 * SLvalue and set the error flags and isEnabled. ModifyManageComand runs UpdatePendingOrder, which
 * sends an "EntryOrder_Edit" message built from those parsed values and turns the server's reply
 * into a toast or alert. PriceTimer is created lazily and recolours the bid and ask text when it
 * fires.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using OperationResult;
using Plugin.FirebasePushNotification;
using GarmeNix.Bases;
using GarmeNix.Helper;
using GarmeNix.Models;
using GarmeNix.Responses;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using GarmeNix.Views;
using static GarmeNix.Models.Ennumerations;
using GarmeNix.Models.DTO;

namespace GarmeNix.ViewModels
{
    public class ModifyManageOrderViewModel : INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// TP checks, SL checks and Validate all write this flag and AmountError, so whichever of
        /// them ran last decides what is shown.
        /// </summary>
        bool _HasAmountError;
        public bool HasAmountError
        {
            get
            {
                return _HasAmountError;
            }
            set
            {
                _HasAmountError = value;
                OnPropertyChanged("HasAmountError");
            }
        }

        private string _AmountError;
        public string AmountError
        {
            get
            {
                return _AmountError;
            }
            set
            {
                _AmountError = value;
                OnPropertyChanged("AmountError");
            }
        }

        private string _AmountHelperText;
        public string AmountHelperText
        {
            get
            {
                return _AmountHelperText;
            }
            set
            {
                _AmountHelperText = value;
                OnPropertyChanged("AmountHelperText");
            }
        }

        bool _TPHasError;
        public bool TPHasError
        {
            get
            {
                return _TPHasError;
            }
            set
            {
                _TPHasError = value;
                OnPropertyChanged("TPHasError");
            }
        }

        private string _TPError;
        public string TPError
        {
            get
            {
                return _TPError;
            }
            set
            {
                _TPError = value;
                OnPropertyChanged("TPError");
            }
        }

        bool _SLHasError;
        public bool SLHasError
        {
            get
            {
                return _SLHasError;
            }
            set
            {
                _SLHasError = value;
                OnPropertyChanged("SLHasError");
            }
        }

        /// <summary>
        /// Set to false only by CheckTPValue or CheckSLValue when the text is non-empty but does
        /// not parse; both constructors leave it true.
        /// </summary>
        bool _isEnabled;

        public bool isEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; OnPropertyChanged("isEnabled"); }

        }



        private string _SLError;
        public string SLError
        {
            get
            {
                return _SLError;
            }
            set
            {
                _SLError = value;
                OnPropertyChanged("SLError");
            }
        }

        /// <summary>
        /// PopModalAsync is not awaited, so this catch only sees exceptions thrown before the
        /// returned task starts; in that case the whole application quits instead of staying on the
        /// modal.
        /// </summary>
        private void ExecuteBackButton(object obj)
        {
            try
            {

                Application.Current.MainPage.Navigation.PopModalAsync(true);

            }
            catch (Exception)
            {

                Application.Current.Quit();
            }

        }

        #region command
        /// <summary>
        /// Each command is assigned once in the constructors and bound by the view to the matching
        /// Increase/Decrease method, UpdatePendingOrder or ExecuteBackButton.
        /// </summary>
        public ICommand IncreaseAmountCommand { get; }
        public ICommand DecreaseAmountCommand { get; }

        public ICommand ModifyManageComand { get; }

        public ICommand IncreaseTPCommand { get; }
        public ICommand DecreaseTPCommand { get; }
        public ICommand IncreaseSLCommand { get; }
        public ICommand DecreaseSLCommand { get; }

        public ICommand BackCommand { get; }

        #endregion



        #region Command Actions....
        private readonly ICommand DecreaseAmountCommand1;

        /// <summary>
        /// Adds one whole unit and formats with up to two decimals, e.g. "2.5" becomes "3.5". Empty
        /// text is reset to amountUnit, which FillData fills from the order's QtyMin. Text that
        /// does not parse lands in the catch and becomes "0".
        /// </summary>
        public void IncreaseAmount()
        {
            try
            {
                if (string.IsNullOrEmpty(Amount))
                {
                    Amount = "0";
                    Amount = amountUnit;
                }
                else Amount = (decimal.Parse(Amount) + 1).ToString("0.##");

            }
            catch (Exception ex)
            {
                Amount = "0";
            }
        }


        /// <summary>
        /// Empty or zero text is reset to amountUnit. Values of one or more drop by one, e.g.
        /// "3.25" becomes "2.25". Values below one (including negatives) are only reformatted, e.g.
        /// "0.456" becomes "0.46". No lower bound against amountUnit is checked here, and parse
        /// errors are logged and reset the text to "0".
        /// </summary>
        private void DecreaseAmount()
        {
            try
            {
                if (string.IsNullOrEmpty(Amount) || decimal.Parse(Amount) == 0)
                {
                    Amount = "0";
                    Amount = amountUnit;
                }
                else if (decimal.Parse(Amount) >= 1)
                {
                    Amount = (decimal.Parse(Amount) - 1).ToString("0.##");
                }
                else Amount = decimal.Parse(Amount).ToString("0.##");


            }
            catch (Exception ex)
            {
                Amount = "0";
                BaseVM.logFile.LogError(ex);
            }
        }


        /// <summary>
        /// Steps SL by one tenth of its current value rather than by a fixed amount: "1.5" becomes
        /// 1.5 + 0.15 = "1.65". Zero has no tenth to add, so it jumps to "0.1", and empty text
        /// becomes "0". Each assignment goes through the SL setter, so CheckSLValue runs on every
        /// step.
        /// </summary>
        public void IncreaseSL()
        {
            try
            {

                if (string.IsNullOrEmpty(SL))
                {
                    SL = "0";
                    SL = SL;
                }
                else if (decimal.Parse(SL) == 0)
                {
                    // decimal.ToString() without a format keeps every digit, so repeated presses
                    // lengthen the text (1.65 then 1.815 then 1.9965).
                    SL = (decimal.Parse(SL) + (decimal)0.1).ToString();
                    SL = SL;
                }
                else SL = (decimal.Parse(SL) + decimal.Parse(SL) / 10).ToString();

            }
            catch (Exception ex)
            {
                BaseVM.logFile.LogError(ex);
            }
        }

        /// <summary>
        /// Shrinks SL by one tenth of itself: "2" becomes 2 − 0.2 = "1.8". Because the step scales
        /// with the value, repeated presses approach zero instead of stepping down to it. Parse
        /// errors are caught and ignored without logging.
        /// </summary>
        private void DecreaseSL()
        {
            try
            {

                if (string.IsNullOrEmpty(SL) || decimal.Parse(SL) == 0)
                {
                    SL = "0";
                    SL = SL;
                }
                else SL = (decimal.Parse(SL) - decimal.Parse(SL) / 10).ToString();

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same stepping rule as IncreaseSL applied to TP: zero goes to "0.1", any other value
        /// grows by a tenth of itself, e.g. "10" becomes "11". Parse errors are caught and ignored.
        /// </summary>
        public void IncreaseTP()
        {
            try
            {
                if (string.IsNullOrEmpty(TP))
                {
                    TP = "0";
                    TP = TP;
                }
                else if (decimal.Parse(TP) == 0)
                {
                    TP = (decimal.Parse(TP) + (decimal)0.1).ToString();
                    TP = TP;
                }
                else TP = (decimal.Parse(TP) + decimal.Parse(TP) / 10).ToString();

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same shrinking rule as DecreaseSL: "10" becomes "9", and empty or zero text becomes "0".
        /// </summary>
        private void DecreaseTP()
        {
            try
            {
                if (string.IsNullOrEmpty(TP) || decimal.Parse(TP) == 0)
                {
                    TP = "0";
                    TP = TP;
                }
                else TP = (decimal.Parse(TP) - decimal.Parse(TP) / 10).ToString();


            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Text of the order's Ask price with up to five decimals, written by UpdatePrice.
        /// </summary>
        string _AskPrice;
        public string AskPrice
        {
            get
            {
                return _AskPrice;
            }
            set
            {
                _AskPrice = value;
                OnPropertyChanged("AskPrice");
            }
        }
        string _BidPrice;
        public string BidPrice
        {

            get
            {
                return _BidPrice;
            }
            set
            {
                _BidPrice = value;
                OnPropertyChanged("BidPrice");
            }
        }
        /// <summary>
        /// Black while PriceTimer is not running; the timer callback in CheckPriceTimer turns it
        /// ForestGreen.
        /// </summary>
        System.Drawing.Color _AskColor;
        public System.Drawing.Color AskColor
        {
            get
            {
                return _AskColor;
            }
            set
            {
                _AskColor = value;
                OnPropertyChanged("AskColor");
            }
        }
        System.Drawing.Color _BidColor;
        public System.Drawing.Color BidColor
        {
            get
            {
                return _BidColor;
            }
            set
            {
                _BidColor = value;
                OnPropertyChanged("BidColor");
            }
        }
        /// <summary>
        /// Raw text as typed or stepped; the parsed numbers live in TPvalue and SLvalue.
        /// </summary>
        string _TP;
        string _SL;



        #endregion

        #region feild

        /// <summary>
        /// Three outcomes: text that parses is stored in SLvalue and clears the errors; empty text
        /// counts as valid and stores 0; any other text stores null, shows InvalidAmount and
        /// disables the screen. Example: "abc" sets SLvalue to null and isEnabled to false.
        /// </summary>
        private void CheckSLValue(string SL)
        {
            if (decimal.TryParse(SL, out decimal value))
            {

                SLvalue = value;
                SLHasError = false;
                SLError = "";
                isEnabled = true;
                HasAmountError = false;
                AmountError = "";

            }
            else
            {
                if (string.IsNullOrEmpty(SL))
                {
                    SLvalue = 0;
                    SLHasError = false;
                    SLError = "";
                    isEnabled = true;
                    HasAmountError = false;
                    AmountError = "";
                }

                else
                {
                    SLvalue = null;
                    SLHasError = true;
                    SLError = GarmeNix.Resources.LangResources.InvalidAmount;
                    isEnabled = false;
                    HasAmountError = true;
                    AmountError = GarmeNix.Resources.LangResources.InvalidAmount;
                }

            }
        }

        /// <summary>
        /// Null only after non-empty text that fails to parse, and 0 for empty text.
        /// UpdatePendingOrder reads .Value only after checking TPHasError is false.
        /// </summary>
        public decimal? TPvalue { get; set; }

        public decimal? SLvalue { get; set; }

        /// <summary>
        /// Mirrors CheckSLValue for TP: "1.2" stores 1.2 and clears errors, "" stores 0, "x" stores
        /// null and disables the screen.
        /// </summary>
        private void CheckTPValue(string TP)
        {
            if (decimal.TryParse(TP, out decimal value))
            {

                TPvalue = value;
                TPHasError = false;
                TPError = "";
                isEnabled = true;
                HasAmountError = false;
                AmountError = "";
            }
            else
            {

                if (string.IsNullOrEmpty(TP))
                {
                    TPvalue = 0;
                    TPHasError = false;
                    TPError = "";
                    isEnabled = true;
                    HasAmountError = false;
                    AmountError = "";
                }

                else
                {
                    TPvalue = null;
                    TPHasError = true;
                    TPError = GarmeNix.Resources.LangResources.InvalidAmount;
                    isEnabled = false;
                    HasAmountError = true;
                    AmountError = GarmeNix.Resources.LangResources.InvalidAmount;
                }
            }

        }

        /// <summary>
        /// The setter validates before notifying, so when bound views refresh, TPvalue and the
        /// error properties already match the new text.
        /// </summary>
        public string TP
        {
            get { return _TP; }
            set
            {
                _TP = value;

                CheckTPValue(value);


                OnPropertyChanged("TP");
                OnPropertyChanged();
            }
        }
        public string SL
        {
            get { return _SL; }
            set
            {
                _SL = value;
                CheckSLValue(value);
                OnPropertyChanged("SL");
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Reset value for Amount when it is empty or zero; FillData sets it from QtyMin and
        /// Value_PropertyChanged overwrites it with the current Amount.
        /// </summary>
        string _Amount;
        string amountUnit;
        Unit unitItem;

        public string AmountUnit
        {
            get
            {
                return amountUnit;
            }
            set
            {
                amountUnit = value;
                OnPropertyChanged("AmountUnit");
            }
        }

        public string Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                _Amount = value;
                OnPropertyChanged("Amount");
            }
        }

        public decimal MaxAmount { get; set; }

        /// <summary>
        /// FillData replaces the constructor's empty Unit with the PorLUnitList entry whose ID
        /// matches the order's UntItsUnitID; List.Find yields null when no entry matches.
        /// </summary>
        public GarmeNix.Responses.Unit UnitItem
        {
            get
            {
                return unitItem;
            }
            private set
            {
                unitItem = value;
                OnPropertyChanged("UnitItem");
            }
        }

        /// <summary>
        /// Hint text telling the user which side of the close price SL must lie on; set by the
        /// Order setter and by FillData.
        /// </summary>
        string _SLCond;
        public string SLCond
        {
            get
            {
                return _SLCond;
            }
            set
            {
                _SLCond = value;
                OnPropertyChanged("SLCond");
            }
        }
        string _TPCond;
        public string TPCond
        {
            get
            {
                return _TPCond;
            }
            set
            {
                _TPCond = value;
                OnPropertyChanged("TPCond");
            }
        }


        GarmeNix.Responses.PendingOrder order;
        #endregion

        ObservableCollection<PendingOrder> orders;

        /// <summary>
        /// The setter dereferences value at once, so null throws. The hints depend on where
        /// TamperPrice sits against ClosePrice: with TamperPrice 1.10 and ClosePrice 1.20, TP must
        /// be greater and SL less than "1.2"; otherwise the two are swapped. FillData assigns the
        /// backing field directly and builds the same hints without the five-decimal format.
        /// </summary>
        public GarmeNix.Responses.PendingOrder Order
        {
            get
            {
                return order;
            }
            set
            {
                if (value.TamperPrice < value.ClosePrice)
                {
                    TPCond = string.Format("{0} {1}", GarmeNix.Resources.LangResources.mustbeGreaterThanLTP, (value.ClosePrice).ToString("0.#####"));
                    SLCond = string.Format("{0} {1}", GarmeNix.Resources.LangResources.mustbeLessLTP, (value.ClosePrice).ToString("0.#####"));

                }
                else
                {
                    TPCond = string.Format("{0} {1}", GarmeNix.Resources.LangResources.mustbeLessLTP, (value.ClosePrice).ToString("0.#####"));
                    SLCond = string.Format("{0} {1}", GarmeNix.Resources.LangResources.mustbeGreaterThanLTP, (value.ClosePrice).ToString("0.#####"));
                }




                order = value;
            }
        }


        string _Unit;
        public string Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                _Unit = value;
                OnPropertyChanged("Unit");
            }
        }


        private bool TPvalueisrequired;
        private bool SLvalueisrequred;


        /// <summary>
        /// Raises "ManageOrders" when the whole collection is replaced, not when items inside it
        /// change.
        /// </summary>
        public ObservableCollection<PendingOrder> ManageOrders
        {
            get
            {
                return orders;
            }
            set
            {

                orders = value;
                OnPropertyChanged("ManageOrders");
            }
        }
        /// <summary>
        /// After a successful edit this holds the long returned by SendMessage; after a failure
        /// that reaches the end of UpdatePendingOrder, or an exception, it holds the modFail text.
        /// </summary>
        public OperationResult.Result<long, string> Res
        {
            get;
            private set;
        }
        /// <summary>
        /// Write-only and bound to the TP entry's focus, yet it runs Validate on the SL text, so
        /// leaving either field checks the other one.
        /// </summary>
        public bool TPFocused
        {

            set
            {
                if (Validate(SL) == true)
                {
                    OnPropertyChanged("TPFocused");
                }


            }
        }
        public bool SLFocused
        {

            set
            {

                if (Validate(TP) == true)
                {
                    OnPropertyChanged("SLFocused");
                }


            }
        }

        /// <summary>
        /// Flags numbers above 999,999,999.99999: "1234567890" sets TooLongNumer and the amount
        /// error, while "12.5" clears them. Text that does not parse also clears them, because
        /// CheckTPValue and CheckSLValue handle that case.
        /// </summary>
        private bool Validate(string item)
        {
            if (decimal.TryParse(item, out decimal result))
            {
                if (result > (decimal)999999999.99999)
                {
                    Console.WriteLine("HELLOOOOOOOOOOOO");
                    TooLongNumer = true;
                    HasAmountError = true;
                    AmountError = "Interger part must not be greater 9";
                }
                else
                {
                    TooLongNumer = false;
                    HasAmountError = false;
                    AmountError = "";
                }

            }
            else
            {
                TooLongNumer = false;
                HasAmountError = false;
                AmountError = "";
            }

            return false;
        }

        bool _tooLongNumber;

        public bool TooLongNumer
        {
            get
            {
                return this._tooLongNumber;
            }
            private set
            {
                this._tooLongNumber = value;
                this.OnPropertyChanged("TooLongNumer");
            }
        }


        #region Constructor

        /// <summary>
        /// FillData runs after all commands exist, and isEnabled is set last, so the screen starts
        /// enabled whatever FillData's checks left behind.
        /// </summary>
        public ModifyManageOrderViewModel(GarmeNix.Responses.PendingOrder ord)
        {
            unitItem = new Unit();
            IncreaseAmountCommand = new Command(IncreaseAmount);
            DecreaseAmountCommand = new Command(DecreaseAmount);
            // UpdatePendingOrder is async void, so the AsyncCommand finishes before the server
            // reply arrives.
            ModifyManageComand = new AsyncCommand(async () => UpdatePendingOrder());
            IncreaseTPCommand = new Command(IncreaseTP);
            DecreaseTPCommand = new Command(DecreaseTP);
            IncreaseSLCommand = new Command(IncreaseSL);
            DecreaseSLCommand = new Command(DecreaseSL);
            BackCommand = new Command(ExecuteBackButton);
            FillData(ord);
            isEnabled = true;
        }

        /// <summary>
        /// Leaves order null; FillData or the Order setter must run before UpdatePrice or
        /// UpdatePendingOrder, which dereference it.
        /// </summary>
        public ModifyManageOrderViewModel()
        {
            unitItem = new Unit();
            IncreaseAmountCommand = new Command(IncreaseAmount);
            DecreaseAmountCommand = new Command(DecreaseAmount);
            ModifyManageComand = new AsyncCommand(async () => UpdatePendingOrder());
            IncreaseTPCommand = new Command(IncreaseTP);
            DecreaseTPCommand = new Command(DecreaseTP);
            IncreaseSLCommand = new Command(IncreaseSL);
            DecreaseSLCommand = new Command(DecreaseSL);
            BackCommand = new Command(ExecuteBackButton);
            isEnabled = true;
        }

        /// <summary>
        /// Each call adds another Value_PropertyChanged subscription to this object's own
        /// PropertyChanged event.
        /// </summary>
        public void FillData(GarmeNix.Responses.PendingOrder ord)
        {
            try
            {
                this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Value_PropertyChanged);

                // The predicate returns true for every symbol and ToList forces a full pass, so
                // this loop exists only for its side effects on the matching symbol: it sets the
                // connection's protocol and symbol ID, stores BaseVM.symbolID and copies the
                // symbol code into ord.Symbol.
                BaseVM.SymbolList.Where((x) =>
                {
                    if (x.SymbolID == ord.SymSymbolID)
                    {
                        ClientConnectionModel.DistFunctions.SetProtocolAndSymbolID(x.ProtocolSource, ord.SymSymbolID);
                        BaseVM.symbolID = x.ProtocolSource;
                        ord.Symbol = x.SymbolCode;
                    }

                    return true;
                }).ToList();

                BaseVM.CurrentSymbolID = ord.SymSymbolID;

                order = ord;

                // Amounts are shown as whole numbers: a Qty of 2.6 is displayed as "3" by the "0"
                // format.
                unitItem = BaseVM.PorLUnitList.Find(x => x.ID == ord.UntItsUnitID);
                AmountUnit = order.QtyMin.ToString("0");
                MaxAmount = ord.QtyMax;
                Amount = order.Qty.ToString("0");

                // Prices of zero or below become empty text, which CheckTPValue and CheckSLValue
                // store as 0 without an error.
                TP = (ord.TamperPrice > 0) ? ord.TamperPrice.ToString("0.#####") : "";
                SL = (ord.StopLoss > 0) ? ord.StopLoss.ToString("0.#####") : "";

                // Order type 500 goes through CheckPriceChange first; every other type only forces
                // a price callback and refreshes the display.
                if (ord.OrderType == 500)
                {
                    CheckPriceChange(ord);
                }
                else
                {
                    BaseVM.PculteObject.CallBackNow();
                    UpdatePrice();
                }


                if (order.TamperPrice < order.ClosePrice)
                {
                    TPCond = string.Format("{0} {1}", GarmeNix.Resources.LangResources.mustbeGreaterThanLTP, ord.ClosePrice);
                    SLCond = string.Format("{0} {1}", GarmeNix.Resources.LangResources.mustbeLessLTP, ord.ClosePrice);

                }
                else
                {
                    TPCond = string.Format("{0} {1}", GarmeNix.Resources.LangResources.mustbeLessLTP, ord.ClosePrice);
                    SLCond = string.Format("{0} {1}", GarmeNix.Resources.LangResources.mustbeGreaterThanLTP, ord.ClosePrice);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ewwwwwwwww" + ex.ToString());
                App.logFile.LogError(ex);
            }
        }

        #endregion


        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region CollectionChanged

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {

            CollectionChanged?.Invoke(this, changeAction);

        }

        /// <summary>
        /// CallerMemberName fills propertyName, so a call without arguments from a property setter
        /// raises that property's own name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// When the timer is already running and the symbol is in PculteObject, the order's prices
        /// are passed to the symbol's CallBackPendingOrder, the modal is popped and the timer
        /// stopped. A price refresh follows in every case, and UpdatePrice restarts the timer.
        /// </summary>
        private void CheckPriceChange(PendingOrder ord)
        {
            CheckPriceTimer();

            if (PriceTimer.IsRunning && BaseVM.PculteObject != null && BaseVM.PculteObject.ContainsKey(ord.SymSymbolID))
            {
                Symbol s = BaseVM.PculteObject[ord.SymSymbolID];
                if (ord.Side == (int)BuySell.BUY)
                {
                    s.CallBackPendingOrder(ord.TamperPrice, ord.ClosePrice, (int)ord.Side, ord.StopLoss, item2);
                }
                else
                {
                    s.CallBackPendingOrder(ord.TamperPrice, ord.ClosePrice, (int)ord.Side, ord.StopLoss, item2);
                }
                App.Current.MainPage.Navigation.PopModalAsync();
                PriceTimer.Stop();
            }

            BaseVM.PculteObject.CallBackNow();
            UpdatePrice();
        }

        CloseOrder item2;
        /// <summary>
        /// Only runs when neither TP nor SL has an error; otherwise it returns without a message.
        /// The rounding digits come from the symbol's Decimals, or 0 if the symbol is not listed.
        /// </summary>
        private async void UpdatePendingOrder()
        {

            try
            {
                int s = (int)BaseVM.SymbolList.Where(x => x.SymbolID == order.SymSymbolID).Select(x => x.Decimals).FirstOrDefault();
                if (!TPHasError && !SLHasError)
                {


                    ClientConnectionModel.MWParams param = new ClientConnectionModel.MWParams();

                    param.AddInt64("iOrderNum", order.ID);
                    param.AddInt64("iSymSymbolID", (long)order.SymSymbolID);

                    // Math.Round on decimals rounds half to even: with 3 digits 1.23456 becomes
                    // 1.235 and 1.2345 becomes 1.234.
                    param.AddDouble("dTamperPrice", Math.Round(TPvalue.Value, int.Parse(s.ToString())));
                    param.AddDouble("dStopLoss", Math.Round(SLvalue.Value, int.Parse(s.ToString())));
                    param.AddDouble("dTakeProfit", 0);

                    // The current close price and its quote time are read from PculteObject, so
                    // the indexer throws if the symbol has no entry, and that ends in the catch
                    // below.
                    param.AddDouble("ImportantPrice", BaseVM.PculteObject[(long)order.SymSymbolID].ClosePriceObject.ClosePrice);
                    param.AddLong("dPriceTime", BaseVM.PculteObject[(long)order.SymSymbolID].ClosePriceObject.QuoteTime);
                    param.AddString("sTransID", "");

                    // Application.Properties is a dictionary, so each key is removed first because
                    // Add on an existing key throws.
                    App.Current.Properties.Remove("TamperPrice");
                    App.Current.Properties.Add("TamperPrice", (double)TPvalue.Value);
                    App.Current.Properties.Remove("StopLoss");
                    App.Current.Properties.Add("StopLoss", (double)SLvalue.Value);


                    var ms = new ClientConnectionModel.MWMessage();
                    ms.Service = "Orders";
                    ms.Function = "EntryOrder_Edit";
                    ms.Flag = "ANY";
                    ms.SeqNum = 1;
                    ms.MsgType = "MW";
                    ms.MsgID = 778;
                    ms.MsgData = param.ToArray();
                    var result = await ClientConnectionModel.DistFunctions.SendMessage(ms, "CANTOPEN");
                    // On success the modal closes, the saved prices are cleared and the last
                    // tapped menu command runs again to refresh the previous screen before the
                    // edit is reported to analytics.
                    if (result.IsSuccess)
                    {
                        this.Res = new Result<long, String>(result.Value);
                        Application.Current.MainPage.DisplayToastAsync(GarmeNix.Resources.LangResources.successUpdate);
                        App.Current.MainPage.Navigation.PopModalAsync(true);
                        App.Current.Properties.Remove("TamperPrice");
                        App.Current.Properties.Remove("StopLoss");
                        MasterDetailView.LasTapedMenu.Command.Execute(null);

                        AnalyticsService.TrackEvent("Modify Pending Order",
                               new Dictionary<string, string>
                                {
                                { "ordernumber", order.ID.ToString() },
                                { "symbol", order.Symbol },
                                { "amount", order.Qty.ToString("0.##") },
                                { "type", order.TypeText },
                                { "tp",TP },
                                { "sl", SL }
                            });
                    }
                    else
                    {
                        // Server failures are matched by the words in the message: TamperPrice
                        // alone, StopLoss alone, both, or Amount, the last shown as an alert that
                        // also closes the modal. Each match returns at once.
                        if (result.Message.Contains("TamperPrice") && !result.Message.Contains("StopLoss"))
                        {
                            Application.Current.MainPage.DisplayToastAsync(GarmeNix.Resources.LangResources.invalidtp);
                            return;

                        }
                        if (!result.Message.Contains("TamperPrice") && result.Message.Contains("StopLoss"))
                        {
                            Application.Current.MainPage.DisplayToastAsync(GarmeNix.Resources.LangResources.invalidsl);
                            return;

                        }
                        if (result.Message.Contains("TamperPrice") && result.Message.Contains("StopLoss"))
                        {
                            Application.Current.MainPage.DisplayToastAsync(GarmeNix.Resources.LangResources.invalidtpsl);
                            return;

                        }
                        if (result.Message.Contains("Amount"))
                        {
                            await Application.Current.MainPage.DisplayAlert(GarmeNix.Resources.LangResources.Error, result.Message, GarmeNix.Resources.LangResources.OK);

                            Application.Current.MainPage.Navigation.PopModalAsync();
                            return;

                        }
                        if (BuySell.BUY.CompareTo(order.Side) == 0)
                        {
                            if (result.Message.Contains("TamperPrice"))
                            {

                                Application.Current.MainPage.DisplayToastAsync(string.Format(GarmeNix.Resources.LangResources.tpconditionbuy, ((ClosePrice)BaseVM.PculteObject[order.SymSymbolID].ClosePriceObject).ClosePrice.ToString("0.#####")));
                                return;
                            }
                            if (result.Message.Contains("StopLoss"))
                            {

                                Application.Current.MainPage.DisplayToastAsync(string.Format(GarmeNix.Resources.LangResources.slconditionbuy, ((ClosePrice)BaseVM.PculteObject[order.SymSymbolID].ClosePriceObject).ClosePrice.ToString("0.#####")));
                                return;
                            }
                        }
                        if (BuySell.SELL.CompareTo(order.Side) == 0)
                        {
                            if (result.Message.Contains("TamperPrice"))
                            {

                                Application.Current.MainPage.DisplayToastAsync(string.Format(GarmeNix.Resources.LangResources.tpConditionSell, ((ClosePrice)BaseVM.PculteObject[order.SymSymbolID].ClosePriceObject).ClosePrice.ToString("0.#####")));
                                return;
                            }
                            if (result.Message.Contains("StopLoss"))
                            {

                                Application.Current.MainPage.DisplayToastAsync(string.Format(GarmeNix.Resources.LangResources.slConditionSell, ((ClosePrice)BaseVM.PculteObject[order.SymSymbolID].ClosePriceObject).ClosePrice.ToString("0.#####")));
                                return;
                            }
                        }
                        // Reached when no earlier branch matched the message; records the generic
                        // failure and clears the saved prices.
                        this.Res = new Result<long, String>(GarmeNix.Resources.LangResources.modFail);


                        App.Current.Properties.Remove("TamperPrice");
                        App.Current.Properties.Remove("StopLoss");
                    }
                }
            }
            catch (Exception ex)
            {
                this.Res = new Result<long, String>(GarmeNix.Resources.LangResources.modFail);
                Console.WriteLine("??????" + ex.ToString());

                App.Current.Properties.Remove("TamperPrice");
                App.Current.Properties.Remove("StopLoss");
            }
        }

        /// <summary>
        /// Applies a saved "Currency" to CurrencyConverter, shows the order's Bid and Ask with up
        /// to five decimals, paints them black if the timer is idle, then reschedules the timer
        /// with a 5000 ms due time and Timeout.Infinite as the period.
        /// </summary>
        private void UpdatePrice()
        {
            CheckPriceTimer();

            if (Application.Current.Properties.ContainsKey("Currency"))
            {
                CurrencyConverter.DefaultCurrency = Application.Current.Properties["Currency"].ToString();
            }

            BidPrice = order.Bid.ToString("0.#####");
            AskPrice = order.Ask.ToString("0.#####");

            if (PriceTimer.IsRunning == false)
            {
                this.BidColor = System.Drawing.Color.Black;
                this.AskColor = System.Drawing.Color.Black;
            }

            PriceTimer.Change(5000, System.Threading.Timeout.Infinite);
            PriceTimer.Start();
        }

        CustomTimer PriceTimer;

        /// <summary>
        /// Creates the timer once per view model; its callback paints both prices ForestGreen 5000
        /// ms after being scheduled.
        /// </summary>
        private void CheckPriceTimer()
        {
            if (PriceTimer == null)
            {
                PriceTimer = new CustomTimer(delegate
                {
                    this.BidColor = System.Drawing.Color.ForestGreen;
                    this.AskColor = System.Drawing.Color.ForestGreen;
                    this.OnPropertyChanged("BidColor");
                    this.OnPropertyChanged("AskColor");

                }, 5000)
                { eTimerType = eTimerType.Streaming };
            }
        }

        /// <summary>
        /// Reacts only to the "Unit" property: the current Amount becomes the new AmountUnit and
        /// Amount is rewritten through decimal.Parse, e.g. "05" becomes "5". Text that is not a
        /// number throws here, since nothing catches it.
        /// </summary>
        public void Value_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Unit")
            {
                AmountUnit = Amount;
                Amount = String.Format("{0}", decimal.Parse(Amount));
                this.OnPropertyChanged("Amount");
            }
        }
    }
}
