/*
 * Lets the user choose how much of an open position to close: the numeric control starts at and is
 * capped by the position's open quantity, and leaving the page clears the view model's
 * partial-close popup flag.
 */
using System;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartialClosePage : ContentPage
    {
        public decimal Maximum { get; private set; }

        public PartialClosePage(OpenPosition OpenPosition)
        {
            InitializeComponent();
            FillData(OpenPosition);
        }

        public void FillData(OpenPosition OpenPosition)
        {
            Maximum = OpenPosition.OpenPosition1.QuantityOpen;
            txtAmount.Value = (double)OpenPosition.OpenPosition1.QuantityOpen;
            txtAmount.Maximum = (double)OpenPosition.OpenPosition1.QuantityOpen;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Expects the binding context to be a PositionDetailsViewModel; with any other type
            // the as-cast yields null.
            var viewModel = BindingContext as PositionDetailsViewModel;
            viewModel.PartialClosePopupLayoutVisible = false;
        }

        private void txtAmount_ValueChanged(object sender, Syncfusion.SfNumericUpDown.XForms.ValueEventArgs e)
        {
            decimal FinalAmount = Convert.ToDecimal(e.Value);
            // Typed values above the cap are pulled back: with 2.5 open, entering 3 resets the
            // control to 2.5.
            if (FinalAmount > Maximum)
            {
                txtAmount.Value = (double)Maximum;
            }
        }
    }
}
