using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarmeNix.Converters
{
    public partial class IndexToColorConverter
    {
        /// <summary>
        /// Alternating row colours: an even row index is clear, an odd one light grey.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is int index && index % 2 == 1 ? Color.LightGray : Color.Transparent;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
