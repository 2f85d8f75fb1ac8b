/*
 * Supplies a public parameterless constructor so XAML can create this Xamarin.Forms
 * IValueConverter.
 */
using Xamarin.Forms;

namespace GarmeNix.Converters
{
    public partial class IndexToColorConverter : IValueConverter
    {
		public IndexToColorConverter()
		{
		}

	}
}
