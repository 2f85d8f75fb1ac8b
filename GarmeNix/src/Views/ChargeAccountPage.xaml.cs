/*
 * A deposit page that resets the balance instance, loads the deposit hint for the given account,
 * and prefills the email address. The send button is enabled from whichever of the two inputs
 * changed last.
 */
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.ViewModels;
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace GarmeNix.Views
{
    public partial class ChargeAccountPage : Xamarin.Forms.ContentPage
    {
        public ChargeAccountPage(Account account)
        {
            InitializeComponent();
            ChargeAccountViewModel.SetBalanceInstanceToZero();
            Padding = new Thickness(0, 20, 0, 0);

            ChargeAccountViewModel.GetDepositAmountHint(account);
            numericTextBox.AmountHint = "Deposit Amount";
            mail.Text = VertexPortalViewModel.EmailAddressModel;
        }

        private void mail_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each handler sets the button from its own control alone, so a valid email enables
            // sending regardless of the amount's state, and the amount handler likewise ignores
            // the email.
            this.sendBtn.IsEnabled = this.mail.IsValid;
        }

        private void numericTextBox_ValueChanged(object sender, Syncfusion.SfNumericTextBox.XForms.ValueEventArgs e)
        {
            this.sendBtn.IsEnabled = this.numericTextBox.IsValueValid;
        }
    }
}
