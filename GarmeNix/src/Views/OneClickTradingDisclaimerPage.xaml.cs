/*
 * Code-behind for the one-click trading disclaimer page. It loads the XAML, and its OnAppearing
 * override has an empty body.
 */
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class OneClickTradingDisclaimerPage : ContentPage
    {
        public OneClickTradingDisclaimerPage()
        {
            InitializeComponent();

        }

        protected override void OnAppearing()
        {
           
        }

    }
}
