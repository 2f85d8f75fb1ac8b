using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarmeNix.Converters
{
    public partial class ImageSourceConverter
    {
        /// <summary>
        /// An image's address as the image to show: a web address is fetched from there, any other
        /// text names a file of the app; no text gives no image.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string source) || source.Length == 0)
                return null;
            return Uri.TryCreate(source, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith("http")
                ? ImageSource.FromUri(uri)
                : ImageSource.FromFile(source);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
