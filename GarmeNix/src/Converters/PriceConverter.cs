/*
 * Provides the public parameterless constructor XAML uses to create this Xamarin.Forms
 * IValueConverter.
 */
using Xamarin.Forms;

namespace GarmeNix.Converters
{
	public partial class PriceConverter : IValueConverter
	{
		public PriceConverter()
		{
		}
	}
}
