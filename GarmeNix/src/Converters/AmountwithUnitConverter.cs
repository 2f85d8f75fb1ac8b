/*
 * Provides the public parameterless constructor XAML needs to create this Xamarin.Forms
 * IValueConverter.
 */
using Xamarin.Forms;

namespace GarmeNix.Converters
{
	public partial class AmountwithUnitConverter : IValueConverter
	{
		public AmountwithUnitConverter()
		{
		}
	}
}
