/*
 * Gives this Xamarin.Forms IValueConverter the public parameterless constructor needed for XAML
 * resources.
 */
using Xamarin.Forms;

namespace GarmeNix.Converters
{
	public partial class VisibleOnEmptyConverter : IValueConverter
	{
		public VisibleOnEmptyConverter()
		{
		}
	}
}
