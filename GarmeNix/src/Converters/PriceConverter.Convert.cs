using System;
using System.Globalization;

namespace GarmeNix.Converters
{
    public partial class PriceConverter
    {
        /// <summary>
        /// A price as text with the symbol's digits given as the parameter (1.2345 with 2 gives
        /// "1.23"); without digits it is shown as given.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            var price = System.Convert.ToDecimal(value, culture);
            if (parameter != null && int.TryParse(parameter.ToString(), out var digits))
                return price.ToString("F" + digits, culture);
            return price.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            decimal.TryParse(value as string, NumberStyles.Any, culture, out var price) ? price : 0m;
    }
}
