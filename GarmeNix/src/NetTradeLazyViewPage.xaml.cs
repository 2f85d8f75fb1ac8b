/*
 * Each time the page appears it shows its busy indicator and, on the main thread, starts the
 * app-wide net trade reload command; on the first appearance it also wires list taps to open an
 * OpenPositionInfo modal. LoadPage shows the same indicator and reads login info, and only for a
 * login that is neither from the landing page nor on-load does it rebuild the toolbar, run the
 * open position reload and hide the indicator after a short delay. Both paths cast
 * Application.Current to App to reach these commands.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarmeNix.DependencyServices;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetTradeLazyViewPage : ContentPage
    {
        private bool itemTappedHandlerAdded;

        public NetTradeLazyViewPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            indicatorNetTradeView.Show();
            // The ItemTapped handler is added only the first time the page appears, so one tap
            // pushes a single modal OpenPositionInfo page.
            _ = MainThread.InvokeOnMainThreadAsync(() =>
            {
                // The command's task is discarded, so the rest of this block and OnAppearing do
                // not wait for the reload to finish.
                _ = ((App)Application.Current).netTradeReloadAllData.Execute();
                if (!itemTappedHandlerAdded)
                {
                    itemTappedHandlerAdded = true;
                    swipeListView.ItemTapped += (send, args) => { _ = Navigation.PushModalAsync(new OpenPositionInfo()); };
                }
            });
        }

        /// <summary>
        /// This method is to load the page for the account login option
        /// </summary>
        public void LoadPage()
        {
            indicatorNetTradeView.Show();
            ContentViewModel contentViewModel = new LoginGlobalHelper().LoginInfo();
            // A null login result, or IsFromLandingPage or IsOnLoad being true, ends the method
            // after only showing the indicator.
            if (contentViewModel != null)
            {
                if (!contentViewModel.IsFromLandingPage)
                {
                    if (!contentViewModel.IsOnLoad)
                    {
                        List<ToolbarItem> items = new List<ToolbarItem>();
                        // The toolbar is rebuilt for this page from an empty item list.
                        DependencyService.Get<IGlobalHelper>().ToolBarMenu(this, items);
                        MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            ((App)Application.Current).OpenPositionReloadAllData.Execute();
                            // The reload command's task is not awaited, so the indicator is hidden
                            // after a fixed 100 ms, not after the reload completes.
                            await Task.Delay(100);
                            indicatorNetTradeView.Hide();
                        });
                    }
                }
            }
        }
    }
}
