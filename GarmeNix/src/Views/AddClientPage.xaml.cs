/*
 * Hosts the add-client form from its compiled XAML; the focus handler is empty and appearing only
 * runs the base behaviour.
 */
using GarmeNix.Services;
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddClientPage : ContentPage
    {
        public AddClientPage()
        {
            InitializeComponent();
        }

        private void Entry_Focused(object sender, FocusEventArgs e)
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
