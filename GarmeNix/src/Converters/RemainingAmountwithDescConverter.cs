/*
 * Declares a public parameterless constructor so this Xamarin.Forms value converter can be created
 * in XAML.
 */
using Xamarin.Forms;

namespace GarmeNix.Converters
{
    public partial class RemainingAmountwithDescConverter : IValueConverter
    {
		public RemainingAmountwithDescConverter()
		{
		}
	}
}
