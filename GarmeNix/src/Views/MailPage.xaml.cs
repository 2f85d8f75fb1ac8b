/*
 * Code-behind for the mail page. The constructor loads the XAML, and OnAppearing only defers to
 * the base class.
 */
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class MailPage : ContentPage
    {
        public double Screenheight;
        public double Screenwidth;
        public MailPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
