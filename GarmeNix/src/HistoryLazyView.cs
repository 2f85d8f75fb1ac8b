/*
 * Generic lazy view for parameterless View types, with only an empty constructor.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace GarmeNix
{
    internal class HistoryLazyView<TView> : BaseLazyView where TView : View, new()
    {
        public HistoryLazyView()
        {
        }
    }
}
