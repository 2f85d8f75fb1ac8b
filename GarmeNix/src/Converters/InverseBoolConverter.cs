/*
 * Gives this internal Xamarin.Forms value converter a public parameterless constructor for
 * creation from XAML.
 */
using Xamarin.Forms;

namespace GarmeNix.Converters
{
	partial class InverseBoolConverter : IValueConverter
	{
		public InverseBoolConverter()
		{
		}
	}
}
