/*
 * Gives this Xamarin.Forms IValueConverter the public parameterless constructor that XAML resource
 * creation requires.
 */
using GarmeNix.Models;
using Xamarin.Forms;

namespace GarmeNix.Converters
{
    public partial class DataMarkerConverter : IValueConverter
    {
		public DataMarkerConverter()
		{
		}
	}
}
