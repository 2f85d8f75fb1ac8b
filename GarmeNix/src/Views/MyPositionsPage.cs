using GarmeNix.ViewsModels;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    /// <summary>The open positions, refreshed after a partial close.</summary>
    public class MyPositionsPage : ContentPage
    {
        public MyPositionsPage() => BindingContext = new MyPositionsViewModel();
    }

    /// <summary>A position's own page, left after it is partly closed.</summary>
    public class OpenPositionPage : ContentPage
    {
    }

    /// <summary>The quotes, switched off while a partial close runs.</summary>
    public class WatchlistPage : ContentPage
    {
        public WatchlistPage() => BindingContext = new WatchlistViewModel();
    }
}
