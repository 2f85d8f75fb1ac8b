/*
 * Gives this Xamarin.Forms IValueConverter a public parameterless constructor, so XAML resources
 * can create it.
 */
using Xamarin.Forms;

namespace GarmeNix.Converters
{
    public partial class AmountsConverter : IValueConverter
    {
		public AmountsConverter()
		{
		}
	}
}
