/*
 * Builds a trade entry view from XAML and declares focus and unfocus handlers for the txtAtPrice,
 * txtSL and txtTP numeric text boxes.
 */
using Syncfusion.SfNumericTextBox.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using FocusEventArgs = Syncfusion.SfNumericTextBox.XForms.FocusEventArgs;

namespace GarmeNix.CustomControls
{
    public partial class TradeEntiesView : ContentView
    {
        public TradeEntiesView(Views.AddTradesPage.AddTradesViewModel newTradeViewModel)
        {
            InitializeComponent();
        }

        void txtAtPrice_Focused(object sender, FocusEventArgs e)
        {
        }

        void txtSL_Focused(object sender, FocusEventArgs e)
        {
        }

        void txtTP_Focused(object sender, FocusEventArgs e)
        {

        }

        void txtSL_Unfocused(object sender, FocusEventArgs e)
        {
        }

        void txtAtPrice_Unfocused(object sender, FocusEventArgs e)
        {
        }

        void txtTP_Unfocused(object sender, FocusEventArgs e)
        {
        }
    }
}
