using System;
using System.Globalization;
using System.Linq;
using GarmeNix.Responses;
using Syncfusion.DataSource.Extensions;

namespace GarmeNix.Helper
{
    public partial class GroupingSelectionConverter
    {
        /// <summary>
        /// A group of symbols shows as its key with the selected count over the total, e.g.
        /// "Metals (2 / 5)".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is GroupResult group) || group.Key == null)
                return null;
            var items = group.Items?.OfType<MWSymbol>().ToList();
            return group.Key + " (" + items?.Count(i => i.HasSelected) + " / " + items?.Count + ")";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
