using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Responses;

namespace GarmeNix.Views
{
    public partial class SymbolsDetailsPage : ContentPage
    {
        /// <summary>
        /// The page shows the symbol's details through their view model.
        /// </summary>
        public SymbolsDetailsPage(MWSymbol symbol)
        {
            InitializeComponent();
            BindingContext = new ViewsModels.SymbolsDetailsViewModel(symbol) { Symbol = symbol };
        }

        public SymbolsDetailsPage()
        {
            InitializeComponent();
        }
    }
}
