/*
 * A view model for editing an open position's amount, take-profit (TP) and stop-loss (SL). It
 * takes raw text through property setters and checks each field. The results go into three flags,
 * which combine into isEnabled. FillData attaches the position and then sends its stored levels
 * through the TP and SL setters. Those setters compare against the symbol's live Ask or Bid,
 * chosen by TPCond or SLCond. So the position and the condition strings must be set before TP or
 * SL, and unitItem and the amount limits before Amount. UpdatePrices copies the live prices and
 * maps their trend codes to display colours.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.ObjectModel;
using GarmeNix.Responses;
using System.Windows.Input;
using Xamarin.Forms;
using OperationResult;
using GarmeNix.Views;
using System.Globalization;

namespace GarmeNix.ViewModels
{
    public partial class ManageOrderViewModel : INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// The constructor wires this to ModifyManage.
        /// </summary>
        public ICommand ModifyManageComand { get; }

        public ICommand BackCommand { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged;


        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExecuteBackButton(object obj)
        {
            LocalDb.localDb localDb = new LocalDb.localDb();
            localDb.ShowChartPage = false;
            localDb.AddChartPage(localDb.ShowChartPage);
            localDb.ShowCryptoPage = false;
            localDb.AddCryptoPage(localDb.ShowCryptoPage);
        }

        private string _Comment;
        public string Comment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Comment = value;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IncreaseAmount()
        {
        }




        private string _AskPrice;
        public string AskPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _AskPrice = value;
            }
        }

        private string _BidPrice;
        public string BidPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _BidPrice = value;
            }
        }

        public Color AskColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        public Color BidColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// The incoming value is not stored. The setter passes the current TP text to CheckTPValue.
        /// </summary>
        public decimal? TPvalue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CheckTPValue(_TP);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckTPValue(string TP)
        {
        }

        private string _SLCondition;
        public string SLCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SLCondition = value;
            }
        }
        private string _TPCondition;
        public string TPCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _TPCondition = value;
            }
        }
        /// <summary>
        /// As with TPvalue, the assigned value is not kept. The current SL text goes to
        /// CheckSLValue.
        /// </summary>
        public decimal? SLvalue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CheckSLValue(_SL);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckSLValue(string SL)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IncreaseTP()
        {
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IncreaseSL()
        {
        }

        private string _TP;
        public string TP
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Null text skips every check, so tpValid and isEnabled keep their earlier values.
                // Any other text clears TPFocused and is then judged. Text that doesn't parse is
                // invalid. With condition "Ask", TP must be strictly above the current Ask. With
                // "Bid", it must be strictly below the current Bid. Any other condition, null
                // included, accepts any number. Example: Ask "1.2050" with "Ask" rejects 1.2050
                // and accepts 1.2051.
                decimal F;

                _TP = value;
                if (_TP != null)
                {
                    TPFocused = false;
                    if (decimal.TryParse(_TP, out F) == false)
                    {
                        tpValid = false;
                    }
                    else
                    {
                        // An "Ask" or "Bid" condition needs pos.sym.SymInfo loaded with a parsable
                        // price, because decimal.Parse throws on null or non-numeric text.
                        if (_TPCond != null && _TPCond.Equals("Ask") && _TP != null && F <= decimal.Parse(pos.sym.SymInfo.Ask))
                        {
                            tpValid = false;
                        }
                        else if (_TPCond != null && _TPCond.Equals("Bid") && _TP != null && F >= decimal.Parse(pos.sym.SymInfo.Bid))
                        {
                            tpValid = false;
                        }
                        else
                        {
                            tpValid = true;
                        }
                    }
                    // Recomputing from all three flags keeps the save disabled while any other
                    // field is still invalid, even after this one becomes valid.
                    isEnabled = amountValid && tpValid && slValid;
                }
            }
        }


        private string _SL;
        public string SL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // This mirrors the TP rules with the comparisons reversed. With "Ask", SL must be
                // strictly below the Ask. With "Bid", it must be strictly above the Bid. Example:
                // Bid "1.2000" with "Bid" rejects 1.1990 and 1.2000 and accepts 1.2010.
                decimal F;

                _SL = value;

                if (_SL != null)
                {
                    SLFocused = false;
                    if (decimal.TryParse(_SL, out F) == false)
                    {
                        slValid = false;
                    }
                    else
                    {
                        if (_SLCond != null && _SLCond.Equals("Ask") && _SL != null && F >= decimal.Parse(pos.sym.SymInfo.Ask))
                        {
                            slValid = false;
                        }
                        else if (_SLCond != null && _SLCond.Equals("Bid") && _SL != null && F <= decimal.Parse(pos.sym.SymInfo.Bid))
                        {
                            slValid = false;
                        }
                        else
                        {
                            slValid = true;
                        }
                    }
                    // SL feeds the same combined flag as TP and Amount, so the last setter to run
                    // sets isEnabled from the current state of all three.
                    isEnabled = amountValid && tpValid && slValid;
                }
            }
        }


        private string amount;
        private string amountUnit;
        public string AmountUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                amountUnit = value;
            }
        }

        public string Amount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {

                // Null or empty text leaves the stored amount and every flag untouched.
                if (value != null && value!="")
                {
                    // The stored amount is rounded by the unit, but the range and step checks
                    // below use the raw entered value. This parse uses en-US, as the checks do, and
                    // throws on non-numeric text, before the en-US TryParse is ever reached.
                    amount = unitItem.Round(decimal.Parse(value, NumberStyles.Any, new CultureInfo("en-US"))).ToString();
                    // Range and step checks run only for split units. For other units amountValid
                    // keeps its previous value and isEnabled is not recomputed here.
                    if (unitItem.IsSplit == true)
                    {
                        // Parsing with en-US means a comma is read as a group separator, so "1,5"
                        // becomes 15 here, as in the parse above.
                        if (value != null && value != "" && decimal.TryParse(value, NumberStyles.Any, new CultureInfo("en-US"), out decimal CV))
                        {
                            // Checks run in order: minimum, then step, then maximum. Example: min
                            // 0.1, step 0.05, max 10. Then 0.15 passes each one, 0.12 fails the
                            // step check (remainder 0.02), and 0.05 fails the minimum. A
                            // StepAmount of zero makes the remainder throw DivideByZeroException.
                            if (CV < minAmount)
                            {
                                amountValid = false;
                            }
                            else if (CV % (unitItem.StepAmount) != 0)
                            {
                                amountValid = false; ;
                            }
                            else if (CV > maxAmount)
                            {
                                amountValid = false;
                            }
                            else
                            {
                                amountValid = true;
                            }
                        }
                        else
                        {
                            amountValid = false;
                        }
                        isEnabled = amountValid && tpValid && slValid;
                    }
                }

            }
        }
        /// <summary>
        /// Upper bound for Amount, inclusive. SetMaxAmount sets it. Until that happens it holds
        /// zero, so every positive amount fails the maximum check.
        /// </summary>
        private decimal maxAmount;
        public decimal MaxAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { maxAmount = value; }
        }
        /// <summary>
        /// Lower bound for Amount, inclusive, taken from the symbol's symMinTrade.
        /// </summary>
        private decimal minAmount;
        public decimal MinAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { minAmount = value; }
        }
        public Unit UnitItem { [MethodImpl(MethodImplOptions.NoInlining)] set { unitItem = value; } }
        /// <summary>
        /// The Amount setter dereferences this field, so it must be assigned before any non-empty
        /// amount text.
        /// </summary>
        private Unit unitItem;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManageOrderViewModel(OpenPosition pos1)
        {
            ModifyManageComand = new Command(ModifyManage);
        }

        private OpenPosition pos;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillData(OpenPosition pos1)
        {
            // The position is set first because SetTPSL reads pos.TP and pos.SL, and the TP and SL
            // setters may read pos.sym.SymInfo.
            Position = pos1;
            SetTPSL();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Saving is enabled only while the amount, TP and SL each passed its last check.
        /// </summary>
        public bool isEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isEnabled = value;
                
            }
        }

        private bool _isEnabled;
        /// <summary>
        /// Every flag starts true, so a field that is never assigned counts as valid. A position
        /// with no TP, for example, leaves tpValid true.
        /// </summary>
        private bool amountValid = true, tpValid = true, slValid = true;
        private bool _HasError;
        public bool HasError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _HasError = value;
            }
        }
        private string _ErrorType;
        public string ErrorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ErrorType = value;
            }
        }


        private bool _HasAmountError;
        public bool HasAmountError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _HasAmountError = value;
            }
        }
        private string _AmountError;
        public string AmountError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _AmountError = value;
            }
        }
        private string _AmountHelperText;
        public string AmountHelperText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _AmountHelperText = value;
            }
        }


        private bool _TPHasError;
        public bool TPHasError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _TPHasError = value;
            }
        }
        private string _TPError;
        public string TPError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _TPError = value;
            }
        }

        private bool _SLHasError;
        public bool SLHasError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SLHasError = value;
            }
        }
        private string _SLError;
        public string SLError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SLError = value;
            }
        }


        public OpenPosition Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { pos = value; }
        }
        /// <summary>
        /// Backing store for ManageOrders.
        /// </summary>
        private ObservableCollection<PendingOrder> orders;
        public ObservableCollection<PendingOrder> ManageOrders
        { [MethodImpl(MethodImplOptions.NoInlining)]
			 set {

				 orders = value; }
        }

        /// <summary>
        /// Chooses the SL comparison: "Ask" checks against the Ask price and "Bid" against the Bid
        /// price. Any other value skips the price check. It must be set before SL for the check to
        /// use it.
        /// </summary>
        private string _SLCond;

        public string SLCond
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SLCond = value;
            }
        }

        /// <summary>
        /// Chooses the TP comparison in the same way, with "Ask" or "Bid". TP reads it when TP is
        /// assigned.
        /// </summary>
        private string _TPCond;

        public string TPCond
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _TPCond = value;
            }
        }

        private bool slFocused;
        public bool SLFocused
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                slFocused = value;
            }
        }

        private bool tpFocused;
        public bool TPFocused
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tpFocused = value;
            }
        }

        private bool tooLongNumer;
        public bool TooLongNumer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tooLongNumer = value;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePrices()
        {
            if (pos.sym.SymInfo != null && pos.sym.SymInfo.Ask != null)
            {
                AskPrice = pos.sym.SymInfo.Ask;
                if (pos.sym.SymInfo.Ask_trend == 0)
                    AskColor = new Color(255, 255, 255); //Color white
                else if (pos.sym.SymInfo.Ask_trend == 1)
                    AskColor = new Color(0, 255, 0); //Color green
                else
                    AskColor = Color.FromRgb(255, 192, 203); //Color en menos
            }
            if (pos.sym.SymInfo != null && pos.sym.SymInfo.Bid != null)
            {
                BidPrice = pos.sym.SymInfo.Bid;
                if (pos.sym.SymInfo.Bid_trend == 0)
                    BidColor = new Color(255, 255, 255); //Color white
                else if (pos.sym.SymInfo.Bid_trend == 1)
                    BidColor = new Color(0, 255, 0); //Color green
                else
                    BidColor = Color.FromRgb(255, 192, 203); //Color Red
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindUnitItem()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAmountUnit()
        {
            // Reads the unit name from pos.sym.unit, so the position must be set before this call.
            AmountUnit = pos.sym.unit.symUnit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAmount()
        {
            Amount = pos.SymAmount.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAmountHelperText()
        {
            if (unitItem != null)
                AmountHelperText = "1 " + pos.sym.unit.symUnit + " = " +
                            unitItem.Multiplayer + " " + App.Translate(unitItem.unitLabelCode) + Environment.NewLine +
                            "Taxes may be applied separately";


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void SetMaxAmount()
        {
            MaxAmount = Math.Min(await Common.WB.CalculateMaxAmount(pos.sym.symName), 1000000);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetMinAmount()
        {
            // Takes the symbol's minimum trade size as the inclusive lower bound for Amount
            // checks.
            MinAmount = pos.sym.symbol.symMinTrade;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillPendingOrders()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTPSL()
        {
            // A stored level of zero means no take-profit or stop-loss, and it is passed as null
            // so the setters skip validation.
            TP = pos.TP == 0 ? null : pos.TP + "";
            SL = pos.SL == 0 ? null : pos.SL + "";
        }
    }
}
