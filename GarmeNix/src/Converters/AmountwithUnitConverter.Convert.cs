using System;
using System.Globalization;

namespace GarmeNix.Converters
{
    public partial class AmountwithUnitConverter
    {
        /// <summary>
        /// The amount followed by its unit (the converter parameter).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            AmountsConverter.FormatWith(value, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
