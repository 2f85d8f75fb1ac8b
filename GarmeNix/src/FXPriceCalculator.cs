using System;
using System.Globalization;

namespace GarmeNix
{
    public static class FXPriceCalculator
    {
        /// <summary>Units in one standard lot.</summary>
        public const decimal LotUnits = 100000m;

        /// <summary>The lots a quantity of units makes: 250000 is 2.5 lots.</summary>
        public static decimal CalculateLotSizeFromQty(string quantity) =>
            Convert.ToDecimal(quantity, CultureInfo.CurrentCulture) / LotUnits;
    }
}
