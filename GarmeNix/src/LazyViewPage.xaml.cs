/*
 * Page that waits half a second after each appearance, then asks its lazy host to build its view
 * and, when the view is a HistoryView, sets that view's selected-account flag.
 */
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryLazyViewPage : ContentPage
    {
        public HistoryLazyViewPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // OnAppearing returns at this await, so the page shows first and then loads half a
            // second later.
            await Task.Delay(500);
            this.LoadPage();
        }

        public async void LoadPage()
        {
            contenthost.ObtainView();
            if (contenthost.Content is HistoryView history)
                history.SelectedAccountChanged = true;
        }
    }
}
