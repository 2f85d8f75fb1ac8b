using System;
using System.Globalization;

namespace GarmeNix.Services
{
    public partial class ServerService
    {
        /// <summary>
        /// A quote in its whole-number form shown as a price: at 4 digits 12050 gives "1.2050" (the
        /// divider as OpenPosition.GetDivider has it).
        /// </summary>
        public static string GetPrice(double price, int decimalPlaces)
        {
            int divider = decimalPlaces <= 2 ? 100 : decimalPlaces == 3 ? 1000 : 10000;
            return (price / divider).ToString("F" + Math.Max(decimalPlaces, 2), CultureInfo.InvariantCulture);
        }

        /// <summary>The app keeps no affiliates' names: an affiliate shows as its number.</summary>
        public static string GetAffilteName(long affiliateId) => affiliateId.ToString(CultureInfo.InvariantCulture);
    }
}
