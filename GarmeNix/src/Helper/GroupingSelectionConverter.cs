/*
 * Provides the public parameterless constructor XAML needs to create this Xamarin.Forms value
 * converter.
 */
using GarmeNix.Models;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.Helper
{
	public partial class GroupingSelectionConverter : IValueConverter
	{
		public GroupingSelectionConverter()
		{
		}
	}
}
