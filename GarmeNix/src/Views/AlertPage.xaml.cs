/*
 * Shows the alert page either for a symbol, with the price field pre-filled, or with no symbol;
 * leaving the page only calls the base handler.
 */
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class AlertPage : ContentPage
    {
        public AlertPage(MWSymbol symbol)
        {
            InitializeComponent();
            // Pre-fills the alert price with the Ask rounded to the symbol's decimals.
            priceEntry.Text = symbol.Ask.ToRoundedString(symbol.String_Decimals);
        }

        /// <summary>
        /// Leaves the price field as the XAML sets it.
        /// </summary>
        public AlertPage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
