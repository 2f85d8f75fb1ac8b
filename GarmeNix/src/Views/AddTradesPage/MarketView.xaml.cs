/*
 * Content view that AddTradePage puts in mainView when ShowMarket is true; the constructor loads
 * its compiled XAML.
 */
using Xamarin.Forms;
using GarmeNix.Views.AddTradesPage;

namespace GarmeNix.Views.AddTradesPage
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MarketView : ContentView
    {
        public MarketView(AddTradesViewModel viewModel)
        {
            InitializeComponent();
        }
    }
}
