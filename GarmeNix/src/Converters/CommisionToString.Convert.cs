using System;
using System.Globalization;

namespace GarmeNix.Converters
{
    public partial class CommisionToString
    {
        /// <summary>A commission as text, as an amount is shown (AmountsConverter).</summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            AmountsConverter.Format(value, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
