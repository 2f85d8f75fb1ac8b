/*
 * Public parameterless constructor for this Xamarin.Forms value converter, letting XAML
 * instantiate it as a resource.
 */
using Xamarin.Forms;

namespace GarmeNix.Converters
{
    public partial class AmountwithDescConverter : IValueConverter
    {
		public AmountwithDescConverter()
		{
		}
	}
}
