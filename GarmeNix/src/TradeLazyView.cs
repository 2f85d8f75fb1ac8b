/*
 * A lazy view that, when loaded, creates a TView sharing its own BindingContext, marks itself
 * loaded and returns an already finished task.
 */
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace GarmeNix
{
    public class TradeLazyView<TView> : BaseLazyView where TView : View, new()
    {
        public override ValueTask LoadViewAsync()
        {
            Content = new TView { BindingContext = BindingContext };
            SetIsLoaded(true);
            return new ValueTask(Task.CompletedTask);
        }
    }
}
