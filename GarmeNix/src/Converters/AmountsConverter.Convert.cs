using System;
using System.Globalization;

namespace GarmeNix.Converters
{
    public partial class AmountsConverter
    {
        /// <summary>
        /// An amount as text: grouped thousands, trailing zeros dropped (12500.50 gives "12,500.5").
        /// Text that is not a number is shown as it is.
        /// </summary>
        internal static string Format(object value, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            if (value is string text && !decimal.TryParse(text, NumberStyles.Any, culture, out _))
                return text;
            return System.Convert.ToDecimal(value, culture).ToString("#,0.##########", culture);
        }

        /// <summary>
        /// The amount followed by the converter parameter (a unit or a description), when one is
        /// given.
        /// </summary>
        internal static string FormatWith(object value, object parameter, CultureInfo culture)
        {
            var amount = Format(value, culture);
            return parameter == null ? amount : $"{amount} {parameter}";
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Format(value, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            decimal.TryParse(value as string, NumberStyles.Any, culture, out var amount) ? amount : 0m;
    }
}
