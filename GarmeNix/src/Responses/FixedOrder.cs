/*
 * Represents one order for display: amounts and prices arrive both as numbers and as preformatted
 * strings, and some setters adjust those strings in place. PriceColor wraps the current-price text
 * in HTML font tags, Note cuts its text at the first <br>, and FormatValues trims trailing zeros
 * from the amount strings. The formatted strings must be assigned before PriceColor or
 * FormatValues runs, because both read the fields as they stand. RemainingAmount and isChecked
 * notify listeners through PropertyChanged, and the other setters do not.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using GarmeNix.DataServices;

namespace GarmeNix.Responses
{
    public class FixedOrder : INotifyPropertyChanged, INotifyCollectionChanged
    {
        private long _SymbolID;

        private string symbolNameField;

        private string noteField;

        private long idField;

        private long mainTicketField;

        private string timeField;

        private decimal _remainingAmount;

        private string formattedAmountField;

        private string formattedRemainingAmountField;

        private string formattedCurrrentPriceField;

        private string formattedCurrrentPriceAndOpenPriceField;

        private string formattedOpenPriceField;

        private string formattedStopLossField;

        private string formattedTakeProfit;

        private MWSymbol _OrderSymbol;

        private bool _isChecked;
        public bool EnableCloseAll { get; }

        public decimal OpenPrice { set; get; }

        public decimal CurrentPrice { set; get; }

        /// <summary>
        /// Stores the numeric id in _SymbolID, which is kept apart from OrderSymbol, the MWSymbol
        /// object set separately.
        /// </summary>
        public long Symbol
        {
            set
            {
                _SymbolID = value;
            }
        }

        public Color PriceColor
        {
            set
            {
                Color color = value;
                // Wrapping happens only when MarketWatchAdvanced is false. Otherwise both strings
                // are left untouched.
                if (!DataService.MarketWatchAdvanced)
                {
                    // System.Drawing colour equality also compares named-colour identity. A colour
                    // built with FromArgb(255, 0, 0) therefore does not equal Color.Red, falls
                    // through every branch, and leaves the text unwrapped.
                    if (color == Color.Red || string.IsNullOrEmpty(value.ToString()))
                    {
                        // Wraps the field as it currently stands, so each further set nests
                        // another tag pair. For example, setting Red twice yields two nested red
                        // font tags.
                        formattedCurrrentPriceField = "<font color=\"red\">" + formattedCurrrentPriceField + "</font>";
                        formattedCurrrentPriceAndOpenPriceField =
                            "<font color=\"red\">" + formattedCurrrentPriceAndOpenPriceField + "</font>";
                    }
                    else if (color == Color.Green)
                    {
                        formattedCurrrentPriceField = "<font color=\"green\">" + formattedCurrrentPriceField + "</font>";
                        formattedCurrrentPriceAndOpenPriceField =
                            "<font color=\"green\">" + formattedCurrrentPriceAndOpenPriceField + "</font>";
                    }
                    else if (color == Color.White)
                    {
                        // White maps to a black font rather than white text.
                        formattedCurrrentPriceField = "<font color=\"black\">" + formattedCurrrentPriceField + "</font>";
                        formattedCurrrentPriceAndOpenPriceField =
                            "<font color=\"black\">" + formattedCurrrentPriceAndOpenPriceField + "</font>";
                    }
                }
            }
        }

        public string SymbolName
        {
            set
            {
                this.symbolNameField = value;
            }
        }

        public string Note
        {
            set
            {
                this.noteField = value;
                // Example: "Buy<br>Sell" keeps only "Buy", so text after the first break is
                // dropped.
                if (value != null && value.ToLower().Contains("<br>"))
                {
                    var parsedString = value.Split(new string[] { "<br>" }, StringSplitOptions.RemoveEmptyEntries);

                    // With RemoveEmptyEntries, "<br>Gold" yields "Gold", and a note of only "<br>"
                    // gives an empty array, leaving an empty note.
                    this.noteField = parsedString.Length > 0 ? parsedString[0] : string.Empty;
                }

            }
        }

        [JsonProperty("ID")]
        public long Id
        {
            set
            {
                this.idField = value;
            }
        }

        public long MainTicket
        {
            set
            {
                this.mainTicketField = value;
            }
        }

        [JsonProperty("Time")]
        public string Time
        {
            set
            {
                this.timeField = value;
            }
        }

        /// <summary>
        /// Amount and DeliveredAmount raise no change event, and nothing here derives
        /// RemainingAmount from them: each value is set on its own.
        /// </summary>
        public decimal Amount { set; get; }

        public decimal DeliveredAmount { set; get; }

        public decimal RemainingAmount
        {
            set
            {
                _remainingAmount = value;
                // CallerMemberName supplies "RemainingAmount" as the event name, so no literal
                // string is needed.
                OnPropertyChanged();
            }
        }

        public string FormattedAmount
        {
            set
            {
                this.formattedAmountField = value;
            }
        }

        public string FormattedRemainingAmount
        {
            set
            {
                this.formattedRemainingAmountField = value;
            }
        }

        public string FormattedCurrrentPrice
        {
            set
            {
                this.formattedCurrrentPriceField = value;
            }
        }

        public string FormattedOpenPrice
        {
            set
            {
                this.formattedOpenPriceField = value;
            }
        }

        public MWSymbol OrderSymbol
        {
            set
            {
                _OrderSymbol = value;
            }
        }

        public bool isChecked
        {
            set
            {
                _isChecked = value;
                // The event name is "isChecked", with the property's lower-case i, and bindings
                // must match that name.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Strips trailing zeros from the formatted amounts, e.g. "12.500" becomes "12.5". Throws
        /// if either field is null. "100" stays "100", and "5.000" becomes "5" without a trailing
        /// dot.
        /// </summary>
        public void FormatValues()
        {
            // Writes back through the setters, so a second call leaves the strings unchanged:
            // "12.5" has no trailing zero left to strip.
            FormattedAmount = formattedAmountField.Contains(".") ? formattedAmountField.TrimEnd('0').TrimEnd('.') : formattedAmountField;
            FormattedRemainingAmount = formattedRemainingAmountField.Contains(".") ? formattedRemainingAmountField.TrimEnd('0').TrimEnd('.') : formattedRemainingAmountField;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With [CallerMemberName], a call with no argument from inside a setter passes that
        /// property's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
