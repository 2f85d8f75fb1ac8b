/*
 * Negates a bound boolean both ways; anything that is not a true bool, including null, converts to
 * true.
 */
using System;
using System.Globalization;

namespace GarmeNix.Converters
{
    partial class InverseBoolConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            !(value is bool flag && flag);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            !(value is bool flag && flag);
    }
}
