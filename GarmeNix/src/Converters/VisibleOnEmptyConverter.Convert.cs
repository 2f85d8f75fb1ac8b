using System;
using System.Collections;
using System.Globalization;

namespace GarmeNix.Converters
{
    public partial class VisibleOnEmptyConverter
    {
        /// <summary>
        /// True (visible) when the bound text or list is missing or empty, e.g. for a "no items"
        /// label.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case null:
                    return true;
                case string text:
                    return text.Length == 0;
                case IEnumerable items:
                    return !items.GetEnumerator().MoveNext();
                default:
                    return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
