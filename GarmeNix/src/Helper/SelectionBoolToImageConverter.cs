/*
 * Gives this Xamarin.Forms IValueConverter a public parameterless constructor so XAML can
 * instantiate it.
 */
using Xamarin.Forms;

namespace GarmeNix.Helper
{
	public partial class SelectionBoolToImageConverter : IValueConverter
	{
		public SelectionBoolToImageConverter()
		{
		}
	}
}
