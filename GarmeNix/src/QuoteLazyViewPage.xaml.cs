/*
 * The quote page disposes and clears its View member right after building the XAML, then asks the
 * watch list view model for values on every appearance.
 */
using GarmeNix.DependencyServices;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class QuoteLazyViewPage : ContentPage
    {
        public QuoteLazyViewPage()
        {
            InitializeComponent();
            View?.Dispose();
            View = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on each appearance, not just the first, so the values are requested again
            // whenever the page returns.
            watchListViewModel.GetValue();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
