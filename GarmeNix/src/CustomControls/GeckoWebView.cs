using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    /// <summary>
    /// A web view whose keyboard the page can put away.
    /// </summary>
    public class GeckoWebView : WebView
    {
        public void DismissKeyboard() => Unfocus();
    }
}
