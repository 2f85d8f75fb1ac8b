using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace GarmeNix.Views.AddTradesPage
{
    /// <summary>The order form's shown state: the typed prices, the market quote, the checks' results and labels.</summary>
    public partial class AddTradesViewModel
    {
        string _formattedSL = string.Empty, _formattedTP = string.Empty, _formatedAtPrice = string.Empty;
        bool _placeOrderEnabled = true, _atPriceHasError, _isSLOrderValid = true, _isTPOrderValid = true, _marketPriceError;
        string _formattedVLMessage, _marketPriceHelper, _atPriceSign, _slSign, _tpSign;
        Color _slLegalColor, _tpLegalColor, _atPriceMainColor, _atPriceLabelMainColor, _slLabelMainColor, _tpLabelMainColor, _slMainColor, _tpMainColor;

        /// <summary>The stop-loss, take-profit and entry price as typed; each sets the price the checks read.</summary>
        public string FormattedSL { get => _formattedSL; set { _formattedSL = value ?? string.Empty; _sl = Parse(value); OnPropertyChanged(); } }
        public string FormattedTP { get => _formattedTP; set { _formattedTP = value ?? string.Empty; _tp = Parse(value); OnPropertyChanged(); } }
        public string FormatedAtPrice { get => _formatedAtPrice; set { _formatedAtPrice = value ?? string.Empty; _atPrice = Parse(value); OnPropertyChanged(); } }

        public bool ShowMarket { get; set; } = true;
        public bool PlaceOrderEnabled { get => _placeOrderEnabled; set { _placeOrderEnabled = value; OnPropertyChanged(); } }
        public bool AtPriceHasError { get => _atPriceHasError; set { _atPriceHasError = value; OnPropertyChanged(); } }
        public bool IsSLOrderValid { get => _isSLOrderValid; set { _isSLOrderValid = value; OnPropertyChanged(); } }
        public bool IsTPOrderValid { get => _isTPOrderValid; set { _isTPOrderValid = value; OnPropertyChanged(); } }
        public bool MarketPriceError { get => _marketPriceError; set { _marketPriceError = value; OnPropertyChanged(); } }
        public string MarketPriceHelper { get => _marketPriceHelper; set { _marketPriceHelper = value; OnPropertyChanged(); } }
        public string FormattedVLMessage { get => _formattedVLMessage; set { _formattedVLMessage = value; OnPropertyChanged(); } }
        public string FormatedVLMessage { get => FormattedVLMessage; set => FormattedVLMessage = value; }

        public string AtPriceSign { get => _atPriceSign; set { _atPriceSign = value; OnPropertyChanged(); } }
        public string SLSign { get => _slSign; set { _slSign = value; OnPropertyChanged(); } }
        public string TPSign { get => _tpSign; set { _tpSign = value; OnPropertyChanged(); } }
        public Color SLLegalColor { get => _slLegalColor; set { _slLegalColor = value; OnPropertyChanged(); } }
        public Color TPLegalColor { get => _tpLegalColor; set { _tpLegalColor = value; OnPropertyChanged(); } }
        public Color AtPriceMainColor { get => _atPriceMainColor; set { _atPriceMainColor = value; OnPropertyChanged(); } }
        public Color AtPriceLabelMainColor { get => _atPriceLabelMainColor; set { _atPriceLabelMainColor = value; OnPropertyChanged(); } }
        public Color SLLabelMainColor { get => _slLabelMainColor; set { _slLabelMainColor = value; OnPropertyChanged(); } }
        public Color TPLabelMainColor { get => _tpLabelMainColor; set { _tpLabelMainColor = value; OnPropertyChanged(); } }
        public Color SLMainColor { get => _slMainColor; set { _slMainColor = value; OnPropertyChanged(); } }
        public Color TPMainColor { get => _tpMainColor; set { _tpMainColor = value; OnPropertyChanged(); } }

        /// <summary>The symbol's least stop-loss distance in pips, its premium percentages and margin currency; the estimate's label.</summary>
        public double StopLoss => _tradeSymbol?.StopLoss ?? 0;
        public double StopLossPercent => _tradeSymbol?.StopLossPercent ?? 0;
        public double PlaceOrderPercent => _tradeSymbol?.PlaceOrderPercent ?? 0;
        public string VL_Label { get; set; } = "Premium";
        public string MarginCurrency => _tradeSymbol?.MarginCurrency;

        /// <summary>The traded symbol's live quote.</summary>
        public double Bid => Convert.ToDouble(_tradeSymbol?.Bid ?? 0m);
        public double Ask => Convert.ToDouble(_tradeSymbol?.Ask ?? 0m);
        public double SpreadPips => Math.Round((Ask - Bid).ToPips(_PipLocation), 1);

        /// <summary>The side the form is on: a buy unless the sell side was chosen.</summary>
        public string AmountSign => Buysell == 0 ? "BUY" : "SELL";

        /// <summary>The order's value at the side's price; a negative one shows as ":-".</summary>
        public string TotalPriceShow =>
            "Total:" + (Parse(_amount) ?? 0m) * Convert.ToDecimal(Buysell == 0 ? Ask : Bid);

        /// <summary>How many pips a price stands from the market: from Bid on the buy side, from Ask on the sell side.</summary>
        double ToPips(double price, int pipLocation) => Math.Round(Math.Abs(price - (Buysell == 0 ? Bid : Ask)).ToPips(pipLocation), 1);

        double ToPips(decimal price, int pipLocation) => ToPips(Convert.ToDouble(price), pipLocation);

        /// <summary>The traded symbol's pip gives the form's decimal places and price step; a price set as a
        /// number (a side's defaults) shows in its text field.</summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(TradeSymbol) && _tradeSymbol != null)
            {
                PipLocation = (int)Math.Round(-Math.Log10((double)_tradeSymbol.Pip));
                StepValue = (double)_tradeSymbol.Pip;
            }
            if (propertyName == nameof(SL)) ShowText(ref _formattedSL, _sl, nameof(FormattedSL));
            if (propertyName == nameof(TP)) ShowText(ref _formattedTP, _tp, nameof(FormattedTP));
            if (propertyName == nameof(AtPrice)) ShowText(ref _formatedAtPrice, _atPrice, nameof(FormatedAtPrice));
        }

        void ShowText(ref string text, decimal? value, string name)
        {
            if (Parse(text) == value)
                return;
            text = value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
            base.OnPropertyChanged(name);
        }

        static decimal? Parse(string text) =>
            decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out var value) ? value : (decimal?)null;
    }
}
