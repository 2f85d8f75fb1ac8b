using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarmeNix.Helper
{
    public partial class SelectionBoolToImageConverter
    {
        /// <summary>
        /// A selected item shows a checked box, any other an empty one.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            ImageSource.FromFile(value is bool selected && selected ? "Selected.png" : "NotSelected.png");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
