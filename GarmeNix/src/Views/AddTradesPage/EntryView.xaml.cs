/*
 * Content view for the add-trade flow; the constructor loads its compiled XAML and does nothing
 * else.
 */
using Xamarin.Forms;
using GarmeNix.Views.AddTradesPage;

namespace GarmeNix.Views.AddTradesPage
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class EntryView : ContentView
    {
        public EntryView(AddTradesViewModel viewModel)
        {
            InitializeComponent();
        }
    }
}
