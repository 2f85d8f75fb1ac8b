using System;
using System.Globalization;

namespace GarmeNix.Converters
{
    public partial class DataMarkerConverter
    {
        /// <summary>
        /// A chart point's value as its marker label, at most two decimals (12.345 gives "12.35").
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? string.Empty : System.Convert.ToDouble(value, culture).ToString("0.##", culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
