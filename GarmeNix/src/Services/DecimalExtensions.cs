using System;
using System.Globalization;

namespace GarmeNix.Services
{
    public static class DecimalExtensions
    {
        /// <summary>
        /// The value rounded to the decimals and written with exactly that many, e.g. 1.2 with 3
        /// gives "1.200".
        /// </summary>
        public static string ToRoundedString(this decimal value, int decimals) =>
            Math.Round(value, decimals).ToString("F" + decimals, CultureInfo.InvariantCulture);
    }
}
