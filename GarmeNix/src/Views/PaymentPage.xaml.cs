/*
 * Shows a page built entirely from its XAML; the constructor loads that layout and keeps neither
 * the order nor the account it receives.
 */
using GarmeNix.Responses;
using GarmeNix.UserPreferences;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentPage : ContentPage
    {
        public PaymentPage(Models.OrderStatusResponse order, Account account)
        {
            InitializeComponent();
        }
    }
}
