/*
 * A modal page for hedging or closing one open position against another chosen in `PosPicker`.
 * `CloseByHedgeModel` fills the controls when the page appears and handles the button. Each picker
 * or amount change clamps the amount to the position's quantity and to a floor of 5000. The
 * parameterless constructor leaves `position` null, and the limit checks read it.
 */
using System;
using Syncfusion.SfNumericUpDown.XForms;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class CloseByHedgePage : Xamarin.Forms.ContentPage
    {
        public OpenPosition position { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            CloseByHedgeModel.PrefillCloseByUIControls(PosPicker, btnUpdate, txtAmount, lblStatus);
        }

        public CloseByHedgePage()
        {
            InitializeComponent();
        }

        public CloseByHedgePage(OpenPosition pos)
        {
            InitializeComponent();
            position = pos;
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            CloseByHedgeModel.ButtonClicked(PosPicker, btnUpdate, txtAmount, lblStatus);
        }

        void PosPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // `SelectedItem` must be non-null here, since its text is used directly.
            BtnUpdateEnabled(PosPicker.SelectedItem.ToString());
            UpdateAmtLimitsWithMWAmount(PosPicker.SelectedItem.ToString());
        }

        /// <summary>
        /// Works only for positions shown as "Open". For example, a quantity of 12000 and an
        /// entered amount of 15000 set the amount to 12000 and show a warning. The maximum is then
        /// set: rounded to whole units for "(Buy)" entries, unrounded for "(Sell)" entries, and
        /// unchanged for other entries.
        /// </summary>
        void UpdateAmtLimitsWithMWAmount(string selPos)
        {
            if (position.Show == "Open")
            {
                if (selPos.Contains("(Buy)"))
                {
                    if (position.Quantity!=0)
                    {
                        if (Convert.ToDouble(txtAmount.Value) > (double)position.Quantity)
                        {
                            txtAmount.Value = (double)position.Quantity;
                            lblWarning.Text = "Amount cannot be more than " + position.Quantity.Round(0) + position.QuoteCurrency;
                        }
                    }
                    
                    txtAmount.MaximumValue = (double)position.Quantity.Round(0);
                }
                else if (selPos.Contains("(Sell)"))
                {
                    if (position.Quantity != 0)
                    {
                        if (Convert.ToDouble(txtAmount.Value) > (double)position.Quantity)
                        {
                            txtAmount.Value = (double)position.Quantity;
                            lblWarning.Text = "Amount cannot be more than " + position.Quantity.Round(0) + position.QuoteCurrency;
                        }
                    }
                    txtAmount.MaximumValue = (double)position.Quantity;
                }
                // The floor applies after the cap. An amount of 3000 becomes 5000, and the warning
                // is cleared.
                txtAmount.MinimumValue = 5000;
                if (Convert.ToDouble(txtAmount.Value) < 5000)
                {
                    txtAmount.Value = 5000;
                    lblWarning.Text = "";
                }
            }
        }

        private void txtAmount_ValueChanged(object sender, ValueEventArgs e)
        {
            CloseByHedgeModel.SetAmtHintText(PosPicker, txtAmount, position);

            string ConID = PosPicker.SelectedItem.ToString();
            // Keeps only the last 58 characters of the picker text. The text must be at least that
            // long, or `Remove` throws.
            ConID = ConID.Remove(0, ConID.Length - 58);

            BtnUpdateEnabled(ConID);
            UpdateAmtLimitsWithMWAmount(PosPicker.SelectedItem.ToString());
        }
    }
}
