using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarmeNix
{
    public static partial class Utils
    {
        /// <summary>
        /// The chart screen's shared parts: its header, the container the chart sits in, and the
        /// device image shown until the chart first answers.
        /// </summary>
        public static class UIUtils
        {
            public static SvgImageSource svgImageSource { get; set; } = new SvgImageSource("device-phone-svgrepo-com.svg");
            public static Image kraken { get; set; }
            public static Label headerLabel { get; } = new Label();
            public static StackLayout sliderContainer { get; } = new StackLayout();
        }
    }

    /// <summary>
    /// An SVG image the app ships as a resource, by its resource id.
    /// </summary>
    public class SvgImageSource : StreamImageSource
    {
        public SvgImageSource(string resourceId)
        {
            ResourceId = resourceId;
            Stream = token => Task.FromResult(typeof(SvgImageSource).Assembly.GetManifestResourceStream(resourceId) ?? System.IO.Stream.Null);
        }

        public string ResourceId { get; }
    }
}
