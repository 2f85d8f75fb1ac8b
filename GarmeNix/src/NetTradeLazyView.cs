/*
 * An empty BaseLazyView subclass that requires TView to be a View with a parameterless
 * constructor.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace GarmeNix
{
    internal class NetTradeLazyView<TView> : BaseLazyView where TView : View, new()
    {
    }
}
