using System;
using System.Globalization;

namespace GarmeNix.Converters
{
    public partial class RemainingAmountwithDescConverter
    {
        /// <summary>
        /// The amount still to deliver followed by its description (the converter parameter).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            AmountsConverter.FormatWith(value, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
