/*
 * Declares a public, parameterless constructor so this Xamarin.Forms value converter can be built
 * from XAML.
 */
using GarmeNix.Services;
using GarmeNix.Services.Repository;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix.Converters
{
	public partial class CommisionToString : IValueConverter
	{
		public CommisionToString()
		{
		}
	}
}
