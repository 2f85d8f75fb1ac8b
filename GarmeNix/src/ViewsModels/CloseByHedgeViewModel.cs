/*
 * Drives the amount stepper for closing an open position by hedge. The constructor stores the
 * position and subscribes a handler to this class's own PropertyChanged. It then runs
 * PosSymbol_PropertyChanged once, which uses the symbol, the symbol list and the BANK endpoints to
 * decide whether stepping is enabled and what the minimum amount is. The increase and decrease
 * commands are gated on the resulting _isEnabled. They scale the amount by the ratio of the
 * symbol's ask and bid prices, clamped to _MaxAmount or to zero.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using Syncfusion.SfNumericTextBox.XForms;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GarmeNix.Common;
using GarmeNix.Helpers;
using GarmeNix.Responses;
using GarmeNix.Themes;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace GarmeNix.ViewsModels
{
    partial class CloseByHedgeViewModel : BaseViewModel, INotifyPropertyChanged, INotifyCollectionChanged
    {
        public ICommand IncreaseAmountCommand { get; } 
        public ICommand DecreaseAmountCommand { get; }

        /// <summary>
        /// Grows the amount multiplicatively, and only while it is below _MaxAmount. For example,
        /// Ask 1.10 and Bid 1.00 give a ratio of 1.1, so 100 becomes 100 + 110 = 210, which is then
        /// cut back to _MaxAmount if it went past it. An amount of 0 stays 0.
        /// </summary>
        private void IncreaseAmount()
        {

            if (_MaxAmount > _AmountValue)
            {
                // Prices are read from the symbol dictionary. A symbol with a "*_" prefix or a
                // "_*" suffix reads the price under the key with that marker swapped, so "*_EUR"
                // reads "_*EUR". Replace swaps every occurrence of the marker, not just the first.
                Price price_tmp = GlobalSetting.Instance.DictionarySymbols[pos.Symbol].Price;

                if (pos.Symbol.StartsWith("*_")) price_tmp = GlobalSetting.Instance.DictionarySymbols[pos.Symbol.Replace("*_", "_*")].Price;

                if (pos.Symbol.EndsWith("_*")) price_tmp = GlobalSetting.Instance.DictionarySymbols[pos.Symbol.Replace("_*", "*_")].Price;

                var value = price_tmp.Ask / price_tmp.Bid;
                AmountValue = AmountValue + (AmountValue * value);

                if (AmountValue > _MaxAmount) AmountValue = _MaxAmount;

            }
        }

        /// <summary>
        /// Shrinks the amount only while it is above 1, by subtracting the Bid/Ask share of it. For
        /// example, Bid 1.00 and Ask 1.10 give about 0.909, so 100 becomes about 9.09. If Bid
        /// exceeds Ask the ratio is above 1, the result goes negative, and it is clamped to 0.
        /// </summary>
        private void DecreaseAmount()
        {
            if(_AmountValue > 1)
            {
                Price price_tmp = GlobalSetting.Instance.DictionarySymbols[pos.Symbol].Price;

                if (pos.Symbol.StartsWith("*_")) price_tmp = GlobalSetting.Instance.DictionarySymbols[pos.Symbol.Replace("*_", "_*")].Price;

                if (pos.Symbol.EndsWith("_*")) price_tmp = GlobalSetting.Instance.DictionarySymbols[pos.Symbol.Replace("_*", "*_")].Price;

                var value = price_tmp.Bid / price_tmp.Ask;
                AmountValue = AmountValue - (AmountValue * value);

                if (AmountValue < 0) AmountValue = 0;
            }
        }


        public CloseByHedgeViewModel(OpenPosition pos1)
        {
            Console.Write("");

            pos = pos1; 

            PropertyChanged += OnPropertyChangedHandler;

            PosSymbol_PropertyChanged(null, null);

            // CanExecute reads the backing field, so the result of the symbol check above applies
            // from the first query. That check ran before these commands existed, so its
            // ChangeCanExecute calls did nothing.
            IncreaseAmountCommand = new Command(IncreaseAmount, () => _isEnabled == true);
            DecreaseAmountCommand = new Command(DecreaseAmount, () => _isEnabled == true);

        }

        /// <summary>
        /// Called once from the constructor with null arguments, which it ignores. It starts from
        /// disabled and returns at the first branch that applies. minamount is set only when none
        /// of the four prefix and suffix branches returns, so those branches leave it unchanged.
        /// </summary>
        private void PosSymbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            double factor = 4.0;

            isEnabled = false;

            // A symbol found by exact name in the symbol list is enabled either here or in the
            // next branch. The one exception is a symbol that both starts with "*_" and ends with
            // "_*".
            if (pos.Symbol != null && pos.Symbol != "" && pos.Symbol.EndsWith("_*") == false)
            {
                int symb = GlobalSetting.Instance.Symbols.FindIndex(o => o.name == pos.Symbol);

                if (symb > -1)
                {
                    isEnabled = true;

                    return;
                }
            }

            if (pos.Symbol != null && pos.Symbol != "" && pos.Symbol.StartsWith("*_") == false)
            {
                int symb = GlobalSetting.Instance.Symbols.FindIndex(o => o.name == pos.Symbol);

                if (symb > -1)
                {
                    isEnabled = true;

                    return;
                }
            }
            
            // A "_*" suffix always returns from this branch. The marker is stripped, so "EUR_*"
            // becomes "EUR", and each listed name ending with the rest is checked. The symbol is
            // enabled if one of them is "USD_EUR", or ends with "_USD" without a "*_" prefix.
            if (pos.Symbol != null && pos.Symbol != "" && pos.Symbol.EndsWith("_*") == true)
            {
                string symbol = pos.Symbol.Replace("_*", "");

                List<Symbol> symbs = GlobalSetting.Instance.Symbols.FindAll(o => o.name.EndsWith(symbol));

                if (symbs != null)
                {
                    foreach (Symbol s in symbs)
                    {

                        if (s.name == "USD_EUR")
                        {
                            isEnabled = true;
                        }

                        if (s.name.EndsWith("_USD") == true && s.name.StartsWith("*_") == false)
                        {
                            isEnabled = true;
                        }
                    }
                }

                return;
            }

            // Mirrors the branch above for a "*_" prefix and always returns. Here "EUR_USD", or
            // any name ending with "_USD" with or without a prefix, enables the symbol.
            if (pos.Symbol != null && pos.Symbol != "" && pos.Symbol.StartsWith("*_") == true)
            {
                string symbol = pos.Symbol.Replace("*_", "");

                List<Symbol> symbs = GlobalSetting.Instance.Symbols.FindAll(o => o.name.EndsWith(symbol));

                if (symbs != null)
                {
                    foreach (Symbol s in symbs)
                    {

                        if (s.name == "EUR_USD")
                        {
                            isEnabled = true;
                        }

                        if (s.name.EndsWith("_USD") == true)
                        {
                            isEnabled = true;
                        }
                    }
                }

                return;
            }

            // Reached only for a null or empty symbol, or for a plain symbol missing from the
            // symbol list. minamount is a field, so writing it here raises no change notification.
            isEnabled = false;

            minamount = 0;

            // These two fixed pairs are enabled with a minimum of 1 without consulting the
            // endpoints.
            if (pos.Symbol == "USD_EUR")
            {
                isEnabled = true;
                minamount = 1;
            }
            else if (pos.Symbol == "EUR_USD")
            {
                isEnabled = true;
                minamount = 1;
            }

            else if (pos.Symbol != null)
            {
                // For other symbols, enables when either three-letter half matches a BANK endpoint
                // currency. A symbol shorter than 3 characters throws in Substring.
                for(int i=0;i< GlobalSetting.Instance.EndPoints.Count; i++)
                {
                    if(GlobalSetting.Instance.EndPoints[i].type == "BANK")
                    {
                        if(GlobalSetting.Instance.EndPoints[i].curr1 == pos.Symbol.Substring(0, 3) || GlobalSetting.Instance.EndPoints[i].curr2 == pos.Symbol.Substring(0, 3))
                        {
                            isEnabled = true;
                        }

                        if(GlobalSetting.Instance.EndPoints[i].curr1 == pos.Symbol.Substring(pos.Symbol.Length - 3, 3) || GlobalSetting.Instance.EndPoints[i].curr2 == pos.Symbol.Substring(pos.Symbol.Length - 3, 3))
                        {
                            isEnabled = true;
                        }

                        // This runs for every BANK endpoint, whether or not its currencies
                        // matched. So minamount ends as the last BANK endpoint's value, and stays
                        // 0 when there is none.
                        minamount = GlobalSetting.Instance.EndPoints[i].minamount;
                    }
                }
            }
        }

        private OpenPosition pos;

        public List<OpenPosition> Positions { set => SetProperty(ref _Positions, value); }
        public OpenPosition Position { set => SetProperty(ref pos, value); }
        public string AskPrice { set => SetProperty(ref _AskPrice, value); }
        public string AmountHelperText { set => SetProperty(ref _AmountHelperText, value); }
        public string AmountError { set => SetProperty(ref _AmountError, value); }
        public bool AmountHasError { set => SetProperty(ref _AmountHasError, value); }
        public string BidPrice { set => SetProperty(ref _BidPrice, value); }
        public Color AskColor { set => SetProperty(ref _AskColor, value); }
        private List<OpenPosition> _Positions;
        private string _AskPrice;
        private string _BidPrice;
        private string _AmountHelperText;
        private string _AmountError;
        private bool _AmountHasError;
        private System.Drawing.Color _AskColor;


        public Color BidColor { set => SetProperty(ref _BidColor, value); }

        public string Amount
        {
            set {
                SetProperty(ref _Amount, value);
            }
        }

        public string AmountUnit { set => SetProperty(ref amountUnit, value); }

        /// <summary>
        /// ChangeCanExecute runs only when SetProperty reports a change, which makes bound controls
        /// re-query both commands. The ?. skips it while the commands are still unassigned.
        /// </summary>
        public bool isEnabled { set {
                if (SetProperty(ref _isEnabled, value))
                {
                    ((Xamarin.Forms.Command)IncreaseAmountCommand)?.ChangeCanExecute();
                    ((Xamarin.Forms.Command)DecreaseAmountCommand)?.ChangeCanExecute();
                }
                
            }
        
        }

        private string _Amount;
        private string amountUnit;
        private bool _isEnabled;
        /// <summary>
        /// Upper bound used by IncreaseAmount. It is a public field, so writing it directly
        /// bypasses the MaxAmount setter.
        /// </summary>
        public double _MaxAmount;

        public double MaxAmount
        {
            set
            {
                SetProperty(ref _MaxAmount, value);
            }
        }


        public double minamount;

        public double MinAmount
        {
            set
            {
                SetProperty(ref minamount, value);
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// OnPropertyChanged below raises this event, and the constructor attaches its handler to
        /// it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion

        /// <summary>
        /// Raises CollectionChanged with this view model as the sender. Nothing happens when no
        /// handler is attached.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            CollectionChanged?.Invoke(this, changeAction);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override void OnCallBack()
        {
            
        }
    }
}
