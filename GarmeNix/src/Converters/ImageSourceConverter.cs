/*
 * Gives this Xamarin.Forms value converter a public parameterless constructor; its WebClient field
 * is static, so all instances share one reference.
 */
using GarmeNix.Services.Repository;
using GarmeNix.Views;
using Xamarin.Forms;
using Syncfusion.Licensing;
using System.Security.Principal;
using Xamarin.Essentials;
using System.Net;

namespace GarmeNix.Converters
{
	public partial class ImageSourceConverter : IValueConverter
	{
		private static WebClient Client = null;
		
		public ImageSourceConverter()
		{
		}
	}
}
