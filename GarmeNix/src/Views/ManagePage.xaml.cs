/*
 * Code-behind for managing an open position. The constructor loads the XAML and records
 * MANAGE_TRADES in the shared Constants.CurrentActiveDialog. It then copies the given position's
 * amount, stop loss and take profit into the three numeric boxes. The focus, unfocus and
 * value-change handlers have empty bodies.
 */
using Syncfusion.SfNumericUpDown.XForms;
using GarmeNix.Responses;
using Newtonsoft.Json;
using Syncfusion.SfNumericTextBox.XForms;
using Xamarin.Essentials;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Views;
using System.Security.Cryptography;
using FocusEventArgs = Syncfusion.SfNumericUpDown.XForms.FocusEventArgs;
using ValueEventArgs = Syncfusion.SfNumericUpDown.XForms.ValueEventArgs;

namespace GarmeNix.Views
{
    public partial class ManagePage : ContentPage
    {
        OpenPosition opos = new OpenPosition();

        public ManagePage(OpenPosition pos)
        {
            InitializeComponent();
            Constants.CurrentActiveDialog = TradingScreens.MANAGE_TRADES;
            // FillData writes to txtAmount, txtSL and txtTP, which exist only after
            // InitializeComponent has built the XAML. For that reason it must run after
            // InitializeComponent.
            FillData(pos);

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>The boxes start at the position's amount and its stop loss and take profit (empty for none).</summary>
        public void FillData(OpenPosition pos)
        {
            // Amount is cast to double before it is stored in Value, so the box holds a double
            // whatever numeric type Amount has.
            txtAmount.Value = (double)pos.Amount;
            // The cast to object gives both branches of the conditional a common type, which lets
            // null and a double share one expression. For example, Sl 0 gives null, and Sl 1.25
            // gives a boxed 1.25.
            txtSL.Value = pos.Sl == 0 ? null : (object)(double)pos.Sl;
            txtTP.Value = pos.Tp == 0 ? null : (object)(double)pos.Tp;
        }

        private void txtTP_Focused(object sender, FocusEventArgs e)
        {
        }

        private void txtSL_Focused(object sender, FocusEventArgs e)
        {
        }

        private void txtAmount_Focused(object sender, FocusEventArgs e)
        {
        }

        private void txtSL_Unfocused(object sender, FocusEventArgs e)
        {
        }

        private void txtTP_Unfocused(object sender, FocusEventArgs e)
        {
        }

        private void txtAmount_ValueChanged(object sender, ValueEventArgs e)
        {
        }
    }
}
