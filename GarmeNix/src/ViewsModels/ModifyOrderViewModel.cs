/*
 * Backs a screen for editing a pending order: FillData must run first, assigning Order, checking
 * its stored TP and SL against the bid price and loading the unit's volume limits. The bound texts
 * AtPriceContent, AmountContent, TPContent and SLContent are changed by the step commands and
 * checked by property setters. Those setters cut input to 15 characters, clamp amounts to the unit
 * range, and raise error flags and hint texts for the view. ModifyOrderComand runs
 * ModifyOrderAsync, which normalises the texts, validates them through Order.ValidateData, sends a
 * PendingOrderRequest through the order connections adapter and navigates back on success. All
 * changes are announced through PropertyChanged.
 */
using CSharp.OperationResult;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.ComponentModel;
using Xamarin.Forms;
using GarmeNix.Responses;
using System.Windows.Input;
using VFXConnections;
using System.Runtime.CompilerServices;
using System.Linq;
using GarmeNix.Helpers;
using GarmeNix.Views;
using Acr.UserDialogs;
using GarmeNix.Request;
using GarmeNix.Responses.Enums;
using GarmeNix.ViewModels;
using GarmeNix.Dependency;
using GarmeNix.Connections;

namespace GarmeNix.ViewsModels
{
    public partial class ModifyOrderViewModel : INotifyPropertyChanged, INotifyCollectionChanged
    {
        /// <summary>
        /// The pending order being edited; it is null until FillData assigns it. The step commands
        /// read it without a null check, so FillData must run before any of them fires.
        /// </summary>
        public PendingOrder Order;

        private bool _isEnabled;
        /// <summary>
        /// Set to true when ModifyOrderAsync starts sending, and reset to false when it ends
        /// through a validation failure, a send failure, success, the form warning or an exception.
        /// </summary>
        public bool isEnabled
        {
            set
            {
                _isEnabled = value;
                OnPropertyChanged();
            }
        }

        private string _AtPriceCondition;
        /// <summary>
        /// Hint text such as "&gt; 1.2345", built from Order.BidPrice by the at-price step
        /// commands; FillData resets it to empty.
        /// </summary>
        public string AtPriceCondition
        {

            set
            {
                _AtPriceCondition = value;
                OnPropertyChanged();
            }
        }

        private string _SLCondition;
        public string SLCondition
        {
            set
            {
                _SLCondition = value;
                OnPropertyChanged();
            }
        }

        private string _TPCondition;
        public string TPCondition
        {
            set
            {
                _TPCondition = value;
                OnPropertyChanged();
            }
        }

        public ICommand IncreaseAmountCommand { get; }

        public ICommand DecreaseAmountCommand { get; }

        public ICommand IncreaseAtPriceCommand { get; }

        public ICommand DecreaseAtPriceCommand { get; }

        public ICommand BackCommand { get; }

        /// <summary>
        /// Only hides a loading overlay that may still be showing; it does not navigate.
        /// </summary>
        private void ExecuteBackButton(object obj){
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Adds 1 to the at-price text only while the parsed value is below 10: "9.5" becomes
        /// "10.5", while "10" and text that does not parse stay as they are. In every case the hint
        /// is refreshed from the bid price and Order.IsAskPrice is cleared.
        /// </summary>
        private void IncreaseAtPrice()
        {
            UserDialogs.Instance.ShowLoading("Hold on...");
            decimal value = 0;
            if (decimal.TryParse(AtPriceContent, out value))
            {
                if (value < 10)
                {
                    AtPriceContent = (value + 1).ToString();
                }
            }
            AtPriceCondition = "> " + Order.BidPrice;
            Order.IsAskPrice = false;
            UserDialogs.Instance.HideLoading();

        }

        /// <summary>
        /// Subtracts 1 only while the parsed value is above 0: "3" becomes "2", and "0" stays. Like
        /// the increase, it always refreshes the hint and clears Order.IsAskPrice.
        /// </summary>
        private void DecreaseAtPrice()
        {
            UserDialogs.Instance.ShowLoading("Hold on...");
            decimal value = 0;
            if (decimal.TryParse(AtPriceContent, out value)){
                if(value > 0){
                    AtPriceContent = (value -1).ToString();
                }
            }
            AtPriceCondition = "> " + Order.BidPrice;
            Order.IsAskPrice = false;
            UserDialogs.Instance.HideLoading();
        }

        public ICommand IncreaseTPCommand { get; }

        public ICommand DecreaseTPCommand { get; }

        public ICommand IncreaseSLCommand { get; }

        public ICommand DecreaseSLCommand { get; }

        /// <summary>
        /// Each buy/sell and order-type pair has its own rejected side of the bid price. Buy
        /// Reversal rejects AtPrice &lt;= BidPrice, buy Scalping rejects &gt;=, sell Reversal
        /// rejects &gt;=, and sell Scalping rejects &lt;=. A rejected price sets ErrorType to
        /// "ATPriceLabel" and raises HasError. An accepted price clears both only when _HasError is
        /// already set. A null AtPrice, or any other order type, leaves the error state as it is.
        /// </summary>
        public void CheckAtPriceValue()
        {
            UserDialogs.Instance.ShowLoading("Hold on...");
            if (Order.AtPrice != null)
            {
                if(Order.IsBuy && Order.OrderType == EnumOrderType.Reversal)
                {
                    // Example: a buy Reversal with BidPrice 1.1000 and AtPrice 1.0950 is rejected
                    // here; AtPrice 1.1050 passes.
                    if(Order.AtPrice <= Order.BidPrice)
                    {
                        ErrorType = "ATPriceLabel";
                        HasError = true;                       
                    }
                    else if(_HasError)
                    {
                        ErrorType = "";
                        HasError = false;                        
                    }

                }
                if (Order.IsBuy && Order.OrderType == EnumOrderType.Scalping)
                {
                    if (Order.AtPrice >= Order.BidPrice)
                    {
                        ErrorType = "ATPriceLabel";
                        HasError = true;
                    }
                    else if (_HasError)
                    {
                        ErrorType = "";
                        HasError = false;
                    }

                }
                if (!Order.IsBuy && Order.OrderType == EnumOrderType.Reversal)
                {
                    if (Order.AtPrice >= Order.BidPrice)
                    {
                        ErrorType = "ATPriceLabel";
                        HasError = true;
                    }
                    else if (_HasError)
                    {
                        ErrorType = "";
                        HasError = false;
                    }

                }
                if (!Order.IsBuy && Order.OrderType == EnumOrderType.Scalping)
                {
                    if (Order.AtPrice <= Order.BidPrice)
                    {
                        ErrorType = "ATPriceLabel";
                        HasError = true;
                    }
                    else if (_HasError)
                    {
                        ErrorType = "";
                        HasError = false;
                    }

                }
            }
            UserDialogs.Instance.HideLoading();
        }

        public decimal? AtPrice
        {
            // The assigned value is never stored; the setter only normalises AtPriceContent. Empty
            // text becomes "0", Order.AtPrice becomes 0, and the price is re-checked by
            // CheckAtPriceValue.
            set
            {
                if (string.IsNullOrEmpty(AtPriceContent))
                {
                    AtPriceContent = "0";
                    Order.AtPrice = new decimal(0);
                    CheckAtPriceValue();
                    OnPropertyChanged();
                }
                else
                {
                    // Text longer than 15 characters keeps its first 15: "1234567890.123456"
                    // becomes "1234567890.1234", and TooLongNumer is raised.
                    if (AtPriceContent.Length > 15)
                    {
                        TooLongNumer = true;
                        // TooLongNumer is an auto-property with a private setter that raises
                        // nothing, so its change is announced by name here and in the other
                        // setters.
                        OnPropertyChanged("TooLongNumer");
                        AtPriceContent = AtPriceContent.Substring(0, 15);
                        OnPropertyChanged();
                    }
                    else
                    {
                        TooLongNumer = false;
                        OnPropertyChanged("TooLongNumer");
                    }
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// For a buy, TP must be above the bid price and SL below it; for a sell the sides are
        /// swapped. The texts in _TP and _SL only decide whether a check runs, and a value that is
        /// 0 or less clears that field's error. The comparisons themselves use Order.TP and
        /// Order.SL, which the TP and SL setters do not update for non-empty input.
        /// </summary>
        private void CheckSLTPValue()
        {
            // Text that does not parse counts as not set; parsing uses the current culture.
            if(decimal.TryParse(_TP, out decimal tpValue) && tpValue > 0)
            {
                if (Order.IsBuy)
                {
                    if (Order.TP <= Order.BidPrice)
                    {
                        TPError = "The TP value cannot be less than or equal to the bid price";
                        TPHasError = true;
                    }
                    else
                    {
                        TPHasError = false;
                        TPError = "";
                    }
                }
                else
                {
                    if (Order.TP >= Order.BidPrice)
                    {
                        TPError = "The TP value cannot be greater than or equal to the bid price";
                        TPHasError = true;
                    }
                    else
                    {
                        TPHasError = false;
                        TPError = "";
                    }
                }
            }
            else
            {
                TPHasError = false;
                TPError = "";
            }
            if (decimal.TryParse(_SL, out decimal slValue) && slValue > 0)
            {
                if (Order.IsBuy)
                {
                    // Example: a buy at BidPrice 1.2000 with Order.SL 1.2100 gets the SL error;
                    // Order.SL 1.1900 clears it.
                    if (Order.SL >= Order.BidPrice)
                    {
                        SLError = "The SL value cannot be greater than or equal to the bid price";
                        SLHasError = true;
                    }
                    else
                    {
                        SLHasError = false;
                        SLError = "";
                    }
                }
                else
                {
                    if (Order.SL <= Order.BidPrice)
                    {
                        SLError = "The SL value cannot be less than or equal to the bid price";
                        SLHasError = true;
                    }
                    else
                    {
                        SLHasError = false;
                        SLError = "";
                    }
                }
            }
            else
            {
                SLHasError = false;
                SLError = "";
            }
        }

        private string _TP;
        public string TP
        {
            set
            {
                // The raw text is kept in _TP, which ModifyOrderAsync later converts for the
                // request.
                _TP = value;
                Order.IsAskPrice = false;
                // On empty input, Order.TP is taken from TPContent, or set to 0 when TPContent is
                // also empty; decimal.Parse throws if TPContent is not a number. The TP and SL
                // errors are both cleared on this path.
                if (string.IsNullOrEmpty(value))
                {
                    if(TPContent == "" || TPContent == null)
                    {
                        Order.TP = 0;
                    }
                    else
                    {
                        Order.TP = decimal.Parse(TPContent);
                    }
                    TPHasError = false;
                    TPError = "";
                    SLError = "";
                    SLHasError = false;

                    OnPropertyChanged();
                }
                else
                {
                    // On non-empty input, Order.TP is left unchanged. TPContent is only cut to 15
                    // characters, and then CheckSLTPValue re-checks both fields.
                    if (TPContent.Length > 15)
                    {
                        TooLongNumer = true;
                        OnPropertyChanged("TooLongNumer");
                        TPContent = TPContent.Substring(0, 15);
                        OnPropertyChanged();
                    }
                    else
                    {
                        TooLongNumer = false;
                        OnPropertyChanged("TooLongNumer");
                    }

                    CheckSLTPValue();
                }

            }
        }

        private string _SL;
        public string SL
        {
            set
            {
                // Follows the same steps as TP, using _SL, SLContent and Order.SL. Empty input
                // here also clears both the TP and the SL errors.
                _SL = value;
                Order.IsAskPrice = false;
                if (string.IsNullOrEmpty(value))
                {
                    if(SLContent == "" || SLContent == null)
                    {
                        Order.SL = 0;
                    }
                    else
                    {
                        Order.SL = decimal.Parse(SLContent);
                    }
                    
                    TPHasError = false;
                    TPError = "";
                    SLError = "";
                    SLHasError = false;

                    OnPropertyChanged();
                }
                else
                {
                    if (SLContent.Length > 15)
                    {
                        TooLongNumer = true;
                        OnPropertyChanged("TooLongNumer");
                        SLContent = SLContent.Substring(0, 15);
                        OnPropertyChanged();
                    }
                    else
                    {
                        TooLongNumer = false;
                        OnPropertyChanged("TooLongNumer");
                    }

                    CheckSLTPValue();
                }

            }
        }

        public string Amount
        {
            set
            {
                // The value is kept in _amount, but clamping works on AmountContent against the
                // unit's MinVolume and MaxVolume. _unitItem must therefore be set first; FillData
                // does this before it assigns Amount.
                _amount = value;
                // On blank input, an AmountContent that is zero, negative or not a number is
                // replaced with the unit's MinVolume.
                if (string.IsNullOrEmpty(value) || string.IsNullOrWhiteSpace(value))
                {
                    decimal val = 0;
                    decimal.TryParse(AmountContent, out val);
                    if (val <= 0)
                    {
                        AmountContent = ((decimal)_unitItem.MinVolume).ToString();
                    }
                    OnPropertyChanged(nameof(Amount));
                    return;
                }
                // When AmountContent does not parse as a double, TryParse leaves amount at 0, so
                // the text becomes "0".
                if (!double.TryParse(AmountContent, out double amount))
                {
                    AmountContent = amount.ToString();
                    OnPropertyChanged(nameof(Amount));
                    return;
                }
                // Example with MinVolume 0.01 and MaxVolume 100: "0.001" becomes "0.01" and "250"
                // becomes "100". A value already in range, such as "5", is left as is and raises
                // no change notice.
                if (amount < _unitItem.MinVolume)
                {
                    AmountContent = ((decimal)_unitItem.MinVolume).ToString();
                    OnPropertyChanged(nameof(Amount));
                    return;
                }

                if (amount > _unitItem.MaxVolume)
                {
                    AmountContent = ((decimal)_unitItem.MaxVolume).ToString();
                    OnPropertyChanged(nameof(Amount));
                    return;
                }
            }
        }

        public decimal? TPvalue
        {
            set
            {
                // A null value writes the unit's MinVolume into TPContent. Any other value is not
                // stored and only raises the change notice.
                if (value == null)
                {
                    TPContent = ((decimal)_unitItem.MinVolume).ToString();
                    OnPropertyChanged();
                }
                else
                {
                    OnPropertyChanged();
                }
            }
        }

        public decimal? SLvalue
        {
            set
            {
                // Same as TPvalue, but fills SLContent.
                if (value == null)
                {
                    SLContent = ((decimal)_unitItem.MinVolume).ToString();
                    OnPropertyChanged();
                }
                else
                {
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The double parse only decides whether a step happens; the arithmetic runs on a decimal
        /// parse of the same text. The step comes from Order.Symbol.StepAmount, but the upper bound
        /// comes from the unit's MaxVolume. With step 0.01 and MaxVolume 100, "99.99" becomes
        /// "100", and "100" stays.
        /// </summary>
        private void IncreaseAmount()
        {
            double _amountInt;

            UserDialogs.Instance.ShowLoading("Hold on...");

            if (double.TryParse(AmountContent, out _amountInt))
            {
                decimal stepVal = Order.Symbol.StepAmount;

                decimal val = 0;
                decimal.TryParse(AmountContent, out val);

                val = val + stepVal;

                if (val <= (decimal)_unitItem.MaxVolume)
                {
                    AmountContent = val.ToString();
                }

            }

            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Subtracts the step only while the amount is larger than the step, so the result stays
        /// above zero. With step 0.01, "0.05" becomes "0.04", and "0.01" stays.
        /// </summary>
        private void DecreaseAmount()
        {
            double _amountInt;
            UserDialogs.Instance.ShowLoading("Hold on...");
            if (double.TryParse(AmountContent, out _amountInt))
            {
                decimal stepVal = Order.Symbol.StepAmount;

                decimal val = 0;
                decimal.TryParse(AmountContent, out val);

                if (val > stepVal)
                {
                    val = val - stepVal;
                    AmountContent = val.ToString();
                }
            }
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Adds 1 to the SL text with no upper bound and resets the SL hint to "&lt; " plus the bid
        /// price.
        /// </summary>
        public void IncreaseSL()
        {
            double _amountInt;
            UserDialogs.Instance.ShowLoading("Hold on...");
            if (double.TryParse(SLContent, out _amountInt))
            {
                SLContent = (_amountInt + 1).ToString();
            }
            SLCondition = "< " + Order.BidPrice;
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Subtracts 1 only while the value is above the symbol's Increment, which is turned into a
        /// double through its text. With Increment 0.01, "5" becomes "4", and "0.005" stays.
        /// </summary>
        private void DecreaseSL()
        {
            decimal Incerment = Order.Symbol.Increment;
            double _amountInt;
            UserDialogs.Instance.ShowLoading("Hold on...");
            if (double.TryParse(SLContent, out _amountInt))
            {
                if (_amountInt > double.Parse(Incerment.ToString()))
                    SLContent = (_amountInt - 1).ToString();
            }
            SLCondition = "< " + Order.BidPrice;
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Adds 1 to the TP text with no upper bound and resets the TP hint to "&gt; " plus the bid
        /// price.
        /// </summary>
        public void IncreaseTP()
        {
            double _amountInt;
            UserDialogs.Instance.ShowLoading("Hold on...");
            if (double.TryParse(TPContent, out _amountInt))
            {
                TPContent = (_amountInt + 1).ToString();
            }
            TPCondition = "> " + Order.BidPrice;
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Follows the same rule as DecreaseSL, applied to TPContent and the TP hint.
        /// </summary>
        private void DecreaseTP()
        {
            decimal Incerment = Order.Symbol.Increment;
            double _amountInt;
            UserDialogs.Instance.ShowLoading("Hold on...");
            if (double.TryParse(TPContent, out _amountInt))
            {
                if (_amountInt > double.Parse(Incerment.ToString()))
                    TPContent = (_amountInt - 1).ToString();
            }
            TPCondition = "> " + Order.BidPrice;
            UserDialogs.Instance.HideLoading();
        }

        public ICommand ModifyOrderComand { get; }

        /// <summary>
        /// Runs as async void from the command, so an exception cannot reach the caller; the
        /// try/catch turns any exception after the connection check into an error toast.
        /// </summary>
        private async void ModifyOrderAsync()
        {

            // Without a connection, the method returns before showing the overlay or changing any
            // state.
            if (!ConnectionManager._isConnected())
            {
                return;

            }

            isEnabled = true;

            UserDialogs.Instance.ShowLoading("Hold on...");
            // The short await hands control back to the UI loop, so the overlay can appear before
            // the checks run.
            await Task.Delay(5);
            try
            {

                if (Order == null)
                {
                    UserDialogs.Instance.HideLoading();
                    return;
                }

                // Null texts get defaults before the string calls below. The at price and SL
                // become "0", while the amount and TP become empty.
                if (AtPriceContent == null)
                {
                    AtPriceContent = "0";
                    Order.AtPrice = new decimal(0);
                    OnPropertyChanged();
                }
                else
                {
                    if (AtPriceContent.Length > 15)
                    {
                        TooLongNumer = true;
                        OnPropertyChanged("TooLongNumer");
                        AtPriceContent = AtPriceContent.Substring(0, 15);
                        OnPropertyChanged();
                    }
                    else
                    {
                        TooLongNumer = false;
                        OnPropertyChanged("TooLongNumer");
                    }
                    OnPropertyChanged();
                }

                if (AmountContent == null)
                {
                    AmountContent = "";
                    Order.Amount = new decimal(0);
                    OnPropertyChanged();
                }

                if (TPContent == null)
                {
                    TPContent = "";
                    Order.TP = new decimal(0);
                    OnPropertyChanged();
                }
                else
                {
                    OnPropertyChanged();
                }

                if (SLContent == null)
                {
                    SLContent = "0";
                    Order.SL = new decimal(0);
                    OnPropertyChanged();
                }
                else
                {
                    OnPropertyChanged();
                }


                // Every "." becomes the decimal separator of the configured culture; with "," as
                // the separator, "1.25" turns into "1,25".
                AtPriceContent = AtPriceContent.Replace(".", Helpers.Constants.CultureInfo.NumberFormat.NumberDecimalSeparator);
                AmountContent = AmountContent.Replace(".", Helpers.Constants.CultureInfo.NumberFormat.NumberDecimalSeparator);
                TPContent = TPContent.Replace(".", Helpers.Constants.CultureInfo.NumberFormat.NumberDecimalSeparator);
                SLContent = SLContent.Replace(".", Helpers.Constants.CultureInfo.NumberFormat.NumberDecimalSeparator);


                // The list is positional for Order.ValidateData: at price, TP, SL and amount,
                // followed by a fixed "1".
                List<String> Prices = new List<string>(new string[] { AtPriceContent, TPContent, SLContent, AmountContent, "1" });

                CheckDataValidityResponse CheckDataInput = Order.ValidateData(Prices);  //---------> Validating input data

                // A failed validation only resets the busy state and returns; no toast is shown
                // here.
                if (!CheckDataInput.Result)
                {
                    isEnabled = false;
                    UserDialogs.Instance.HideLoading();
                    await Task.Delay(10);
                    return;
                }

                // Convert.ToDecimal gives 0 for a null _amount, so an amount that was never set
                // becomes "0.01" through the Amount setter. That setter then clamps AmountContent
                // to the unit range. A non-numeric _amount throws and ends in the catch.
                if (Convert.ToDecimal(_amount) < 0.01M)
                {
                    Amount = "0.01";
                }

                if (_TP == "" || _TP == null)
                {
                    // "0" goes through the non-empty branch of the TP setter. CheckSLTPValue then
                    // runs, and because 0 is not above 0, the TP error is cleared.
                    TP = "0";
                }

                if (_SL == "" || _SL == null)
                {
                    SL = "0";
                }

                if (Order.AtPrice == null || Order.AtPrice == 0)
                {
                    // Assigning 0 does not store 0; it makes the AtPrice setter normalise
                    // AtPriceContent.
                    AtPrice = 0;
                }

                if (AtPriceContent == "" || AtPriceContent == null)
                {
                    AtPriceContent = "0";
                }

                // Sending goes ahead only when _TPError is exactly empty and no SL error is set; a
                // null value goes to the "check form" warning.
                if (_TPError == "" && !_SLHasError)
                {
                    // Group separators are stripped before conversion: with "," as the group
                    // separator, "1,250.5" becomes "1250.5". The volume comes from AmountContent,
                    // but TP and SL come from the raw _TP and _SL setter text. Text that does not
                    // convert throws and ends in the catch.
                    var converterToDouble = new DoubleConverter();
                    string am = AmountContent;
                    string str = am.Replace(Constants.CultureInfo.NumberFormat.NumberGroupSeparator, "");
                    double Volume = (double)converterToDouble.ConvertFromString(str);

                    str = _TP;
                    str = str.Replace(Constants.CultureInfo.NumberFormat.NumberGroupSeparator, "");
                    float takeProfit = (float)(double)converterToDouble.ConvertFromString(str);

                    str = _SL;
                    str = str.Replace(Constants.CultureInfo.NumberFormat.NumberGroupSeparator, "");
                    float stopLoss = (float)(double)converterToDouble.ConvertFromString(str);

                    str = AtPriceContent;
                    str = str.Replace(Constants.CultureInfo.NumberFormat.NumberGroupSeparator, "");
                    decimal AtPricee = (decimal)(double)converterToDouble.ConvertFromString(str);

                    // TP and SL are narrowed to float, and any value at or below zero is sent as
                    // 0.
                    if (takeProfit <= 0)
                    {
                        takeProfit = 0;
                    }

                    if (stopLoss <= 0)
                    {
                        stopLoss = 0;
                    }

                    // The position, symbol and order type come from Order. _Unit and _Comment hold
                    // whatever was last assigned to Unit and Comment.
                    OrderRequest orderRequest = new OrderRequest(
                        Order.PositionID,
                        Order.Symbol.ID,
                        stopLoss,
                        takeProfit,
                        _Unit,
                        Order.OrderType,
                        comment: _Comment,
                        validityDate: null
                    );

                    // SingleOrDefault throws when more than one company symbol shares the ID, and
                    // that exception lands in the catch. In every other case, BaseLots is set to
                    // the parsed volume, whether or not a symbol matches.
                    var symbolTransform = AppSettings.CurrentSettings.CompanySymbols.SingleOrDefault(s => s.ID == Order.Symbol.ID);
                    if (symbolTransform == null)
                    {
                        orderRequest.BaseLots = Volume;
                    }
                    else
                    {

                        orderRequest.BaseLots = Volume;

                    }

                    var request = new PendingOrderRequest(AtPricee, orderRequest);
                    // The at price travels with the order request. A failed OperationResult shows
                    // its exception message and stops before any navigation.
                    OperationResult<string> result = await _orderAppConnectionsAdapter.ExecuteAsync(request);
                    if (!result.Success)
                    {
                        CrossToastPopUp.Current.ShowToastError(result.Exception.Message);
                        isEnabled = false;
                        UserDialogs.Instance.HideLoading();
                        await Task.Delay(10);
                        return;
                    }

                    CrossToastPopUp.Current.ShowToastMessage(_resources["ModifyOrderSuccess"].ToString());

                    await Task.Delay(500);
                    isEnabled = false;
                    UserDialogs.Instance.HideLoading();
                    await Task.Delay(10);

                    // When the OneClickTrading entry exists and its value parses as true, the app
                    // shell is rebuilt and navigation goes to the market details route under
                    // MainPage before the final back step. bool.Parse throws on text other than
                    // true or false, which ends in the catch.
                    var oneClickTrading = _orderService.GetOrderById(EnumSettingsKeys.OneClickTrading);
                    if (oneClickTrading != null && bool.Parse(oneClickTrading.Value))
                    {
                        Application.Current.MainPage = new AppShell();
                        Routing.RegisterRoute(nameof(MarketsDetails), typeof(MarketsDetails));
                        await Shell.Current.GoToAsync($"//{nameof(MainPage)}/MarketsDetails");
                    }

                    // ".." moves back one level from whichever page is current after the branch
                    // above.
                    await Shell.Current.GoToAsync("..");
                }
                else
                {
                    // Reached when _TPError is not empty or an SL error is set. The form is left
                    // unchanged and a warning toast is shown.
                    isEnabled = false;
                    UserDialogs.Instance.HideLoading();
                    await Task.Delay(10);
                    CrossToastPopUp.Current.ShowToastWarning(_resources["CheckFormData"].ToString());
                }
            }
            catch (Exception ex)
            {
                isEnabled = false;
                UserDialogs.Instance.HideLoading();
                await Task.Delay(10);
                CrossToastPopUp.Current.ShowToastError(ex.Message);
            }

        }


        //Command for Modifing Orders
        public ModifyOrderViewModel()
        {
            // Order stays null here, so FillData must be called before the step commands run. The
            // entry and label colours depend on the company theme: one shade for the Default theme
            // and another for every other theme.
            ModifyOrderComand = new Command(ModifyOrderAsync);
            IncreaseAmountCommand = new Command(IncreaseAmount);
            DecreaseAmountCommand = new Command(DecreaseAmount);
            IncreaseAtPriceCommand = new Command(IncreaseAtPrice);
            DecreaseAtPriceCommand = new Command(DecreaseAtPrice);
            BackCommand = new Command(ExecuteBackButton);
            IncreaseTPCommand = new Command(IncreaseTP);
            DecreaseTPCommand = new Command(DecreaseTP);
            IncreaseSLCommand = new Command(IncreaseSL);
            DecreaseSLCommand = new Command(DecreaseSL);
            isEnabled = false;

            if (AppSettings.CurrentSettings.CompanySettings.CompanySettings.Theme == Themes.Default)
            {
                AtPriceColor = Color.FromHex("#dfeaf3");
                AtPriceLabelColor = Color.FromHex("#dfeaf3");
                SLLabelColor = Color.FromHex("#dfeaf3");
                TPLabelColor = Color.FromHex("#dfeaf3");
                SLColor = Color.FromHex("#dfeaf3");
                TPColor = Color.FromHex("#dfeaf3");
            }
            else
            {
                AtPriceColor = Color.FromHex("#e3e3e3");
                AtPriceLabelColor = Color.FromHex("#e3e3e3");
                SLLabelColor = Color.FromHex("#e3e3e3");
                TPLabelColor = Color.FromHex("#e3e3e3");
                SLColor = Color.FromHex("#e3e3e3");
                TPColor = Color.FromHex("#e3e3e3");
            }
        }

        public ModifyOrderViewModel(PendingOrder order)
        {
            //Instanciating command fields
            ModifyOrderComand = new Command(ModifyOrderAsync);
            IncreaseAmountCommand = new Command(IncreaseAmount);
            DecreaseAmountCommand = new Command(DecreaseAmount);
            IncreaseAtPriceCommand = new Command(IncreaseAtPrice);
            DecreaseAtPriceCommand = new Command(DecreaseAtPrice);
            BackCommand = new Command(ExecuteBackButton);
            IncreaseTPCommand = new Command(IncreaseTP);
            DecreaseTPCommand = new Command(DecreaseTP);
            IncreaseSLCommand = new Command(IncreaseSL);
            DecreaseSLCommand = new Command(DecreaseSL);

        }

        public void FillData(PendingOrder order)
        {
            // Hints are cleared first, then the stored TP and SL are checked against the bid
            // price. A valid or unset value gets its hint, while an invalid one keeps an empty
            // hint and shows its error. After that, the amount and at-price errors are reset and
            // the unit limits are loaded.
            Order = order;

            AtPriceCondition = "";
            SLCondition = "";
            TPCondition = "";

            // For a buy, the TP hint reads "> bid" and the SL hint "< bid"; for a sell the two are
            // swapped. Example: a buy at bid 1.2000 with a stored TP of 1.1900 sets TPError and
            // leaves TPCondition empty.
            if (Order.IsBuy)
            {
                if (Order.TP > 0)
                {
                    if(Order.TP <= Order.BidPrice)
                    {
                        TPError = "The TP value cannot be less than or equal to the bid price";
                        TPHasError = true;
                    }
                    else
                    {
                        TPHasError = false;
                        TPError = "";
                        TPCondition = "> " + Order.BidPrice;
                    }
                    
                }
                else
                {
                    // A TP of zero or less, or a null TP, counts as unset and clears the error; a
                    // null TP is also replaced with 0 on the order.
                    if (Order.TP == null)
                    {
                        Order.TP = 0;
                    }
                    TPHasError = false;
                    TPError = "";
                    TPCondition = "> " + Order.BidPrice;
                }

                if(Order.SL > 0)
                {
                    if (Order.SL >= Order.BidPrice)
                    {
                        SLError = "The SL value cannot be greater than or equal to the bid price";
                        SLHasError = true;

                    }
                    else
                    {
                        SLHasError = false;
                        SLError = "";
                        SLCondition = "< " + Order.BidPrice;

                    }
                }
                else
                {
                    if (Order.SL == null)
                    {
                        Order.SL = 0;
                    }
                    SLHasError = false;
                    SLError = "";
                    SLCondition = "< " + Order.BidPrice;
                }
            }
            else
            {
                if (Order.TP > 0)
                {
                    if(Order.TP >= Order.BidPrice)
                    {
                        TPError = "The TP value cannot be greater than or equal to the bid price";
                        TPHasError = true;
                    }
                    else
                    {
                        TPHasError = false;
                        TPError = "";
                        TPCondition = "< " + Order.BidPrice;
                    }
                }
                else
                {
                    if (Order.TP == null)
                    {
                        Order.TP = 0;
                    }
                    TPHasError = false;
                    TPError = "";
                    TPCondition = "< " + Order.BidPrice;
                }

                if(Order.SL > 0)
                {
                    if (Order.SL <= Order.BidPrice)
                    {
                        SLError = "The SL value cannot be less than or equal to the bid price";
                        SLHasError = true;
                    }
                    else
                    {
                        SLHasError = false;
                        SLError = "";
                        SLCondition = "> " + Order.BidPrice;
                    }
                }
                else
                {
                    if (Order.SL == null)
                    {
                        Order.SL = 0;
                    }
                    SLHasError = false;
                    SLError = "";
                    SLCondition = "> " + Order.BidPrice;
                }
            }

            HasAmountError = false;
            AmountError = "";

            ErrorType = "";
            HasError = false;

            // The unit is set in two steps. UnitItem first takes Order.Unit, so that Unit and the
            // Amount setter have limits to work with. Then _unitItem is replaced by the entry in
            // Units whose ID equals Order.Unit. If no entry matches, Find returns null and the
            // MinAmount line throws.
            UnitItem = Order.Unit;
            Unit = _unitItem.Content;
            Amount = Order.Symbol.MinVolume.ToString();
            // Keeps one digit after the first ".": an Increment text of "0.001" becomes "0.0".
            // When the text has no ".", IndexOf returns -1 and only the first character is kept.
            AmountHelperText = (Order.Symbol.Increment.ToString()).Remove((Order.Symbol.Increment.ToString()).IndexOf(".") + 2);

            _unitItem = Units.Find(x => x.ID == Order.Unit);
            MinAmount = (decimal)_unitItem.MinVolume;
            MAxAmount = decimal.Parse(_unitItem.MaxVolume.ToString());
            Increment = (decimal)_unitItem.Increment;
            SymbolName = order.Symbol.Name.ContainsCompare("USD") ? order.Symbol.Name : order.Symbol.Name.Left(3) + "/" + order.Symbol.Name.Right(3);
            AskColor = Color.FromHex("#36BE86");
            BidColor = Color.FromHex("#ED5E57");
        }

        /// <summary>
        /// Volume limits of the selected unit. The Amount, TPvalue and SLvalue setters and the
        /// amount step commands read them, and MinAmount, MAxAmount and Increment write them.
        /// </summary>
        private Unit _unitItem;

        public Unit UnitItem
        {
            private set => _unitItem = value;
        }

        private string _Unit;

        public string Unit
        {
            set
            {
                _Unit = value;
                OnPropertyChanged();
            }
        }

        public void OrderSymbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private string _Comment;

        public string Comment
        {
            set
            {
                _Comment = value;
                OnPropertyChanged();
            }
        }

        private string _AskPrice;
        public string AskPrice
        {
            set
            {
                // Notifies only when the text actually changes, so repeating the same quote raises
                // no event.
                if(value != _AskPrice)
                {
                    _AskPrice = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _BidPrice;
        public string BidPrice
        {
            set
            {
                if (value != _BidPrice)
                {
                    _BidPrice = value;
                    OnPropertyChanged();
                }

            }
        }

        private string _amount;

        public decimal MinAmount
        {
            set
            {
                // Writes the value into _unitItem as a float and notifies only when it differs
                // from the current MinVolume. With no unit set, the setter does nothing.
                if(_unitItem != null && value != (decimal)_unitItem.MinVolume)
                {
                    _unitItem.MinVolume = (float)value;
                    OnPropertyChanged();
                }
                
            }
        }

        public decimal MAxAmount
        {
            set
            {
                if(_unitItem != null && value != (int)_unitItem.MaxVolume)
                {
                    _unitItem.MaxVolume = (float)value;
                    OnPropertyChanged();
                }
            }
        }

        public decimal Increment
        {
            set
            {
                if(_unitItem != null && value != (decimal)_unitItem.Increment)
                {
                    _unitItem.Increment = (float)value;
                    OnPropertyChanged();
                }
            }
        }


        /// <summary>
        /// Backing field that CheckAtPriceValue reads directly to decide whether an accepted price
        /// must clear the error.
        /// </summary>
        private bool _HasError;

        public Color AskColor
        {
            set
            {
                // The colour is not kept; setting it only raises the change notice. The colour
                // setters below work the same way.
                OnPropertyChanged();
            }
        }

        public Color BidColor
        {
            set
            {
                OnPropertyChanged();
            }
        }

        public bool HasError
        {
            set
            {
                _HasError = value;
                OnPropertyChanged();
            }
        }

        private string _ErrorType;

        public string ErrorType
        {
            set
            {
                _ErrorType = value;
                OnPropertyChanged();
            }
        }

        private bool _HasAmountError;

        public bool HasAmountError
        {
            set
            {
                _HasAmountError = value;
                OnPropertyChanged();
            }
        }

        private string _AmountError;

        public string AmountError
        {
            set
            {
                _AmountError = value;
                OnPropertyChanged();
            }
        }

        private string _AmountHelperText;

        public string AmountHelperText
        {
            set
            {
                _AmountHelperText = value;
                OnPropertyChanged();
            }
        }

        private bool _TPHasError;

        public bool TPHasError
        {
            set
            {
                _TPHasError = value;
                OnPropertyChanged();
            }
        }

        private string _TPError;
        public string TPError
        {
            set
            {
                _TPError = value;
                OnPropertyChanged();
            }
        }

        private bool _SLHasError;

        public bool SLHasError
        {
            set
            {
                _SLHasError = value;
                OnPropertyChanged();
            }
        }

        private string _SLError;

        public string SLError
        {
            set
            {
                _SLError = value;
                OnPropertyChanged();
            }
        }

        private string _AtPriceHelperLabel;

        public string AtPriceHelperLabel
        {
            set
            {
                _AtPriceHelperLabel = value;
                OnPropertyChanged();
            }
        }

        private string _SLHelper;

        public string SLHelper
        {
            set
            {
                _SLHelper = value;
                OnPropertyChanged();
            }
        }

        private string _TPHelper;

        public string TPHelper
        {
            set
            {
                _TPHelper = value;
                OnPropertyChanged();
            }
        }

        public Color AtPriceColor
        {
            set
            {
                OnPropertyChanged();
            }
        }

        public Color AtPriceLabelColor
        {
            set
            {
                OnPropertyChanged();
            }
        }

        public Color SLLabelColor
        {
            set
            {
                OnPropertyChanged();
            }
        }

        public Color TPLabelColor
        {
            set
            {
                OnPropertyChanged();
            }
        }

        public Color SLColor
        {
            set
            {
                OnPropertyChanged();
            }
        }

        public Color TPColor
        {
            set
            {
                OnPropertyChanged();
            }
        }

        private bool _SLFocused;

        public bool SLFocused
        {
            set
            {
                _SLFocused = value;
                OnPropertyChanged();
            }
        }

        private bool _ATPriceFocused;

        public bool ATPriceFocused
        {
            set
            {
                _ATPriceFocused = value;
                OnPropertyChanged();
            }
        }

        private bool _TPFocused;

        public bool TPFocused
        {
            set
            {
                _TPFocused = value;
                OnPropertyChanged();
            }
        }

        public bool TooLongNumer { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            // Passes the given change to subscribers; with none attached, nothing happens.
            if (CollectionChanged != null)
                this.CollectionChanged(this, changeAction);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null. CallerMemberName supplies the name: a setter
            // announces its own property, while a plain method such as ModifyOrderAsync announces
            // the method's name.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
