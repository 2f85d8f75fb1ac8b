using System;
using System.Globalization;

namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        /// <summary>
        /// Quotes come as whole numbers: a symbol of 2 digits or fewer divides them by 100, of 3 by
        /// 1000, any other by 10000.
        /// </summary>
        internal static int GetDivider(MWSymbol symbol) => symbol.Digits <= 2 ? 100 : symbol.Digits == 3 ? 1000 : 10000;

        /// <summary>
        /// Prices the position at the live quote it would close at (a buy at the bid, a sell at the
        /// ask) and books the profit: (close - open) x amount, turned over for a sell. False, and
        /// nothing changed, while the symbol has no live quote.
        /// </summary>
        public bool updateFormattedValues()
        {
            if (PosSymbol == null || !PosSymbol.IsSpotPriceLive)
                return false;
            bool buy = BuySell == 1;
            decimal current = (buy ? PosSymbol.Bid : PosSymbol.Ask) / GetDivider(PosSymbol);
            var culture = new CultureInfo("en-US");
            FormattedCurrrentPrice = current.ToString("n" + Math.Max(PosSymbol.Digits, 2), culture);
            FormattedProfit = ((current - OpenPrice) * Amount * (buy ? 1 : -1)).ToString(culture);
            return true;
        }
    }
}
