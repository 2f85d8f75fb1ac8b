using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Responses;

namespace GarmeNix.Views
{
    public partial class SymbolsDetailsPage : ContentPage
    {
        /// <summary>
        /// The symbol argument is accepted but not stored; both constructors only build the XAML.
        /// </summary>
        public SymbolsDetailsPage(MWSymbol symbol)
        {
            InitializeComponent();
        }

        public SymbolsDetailsPage()
        {
            InitializeComponent();
        }
    }
}
