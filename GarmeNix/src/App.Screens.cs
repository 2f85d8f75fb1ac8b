using System.Collections.Generic;
using System.Threading.Tasks;
using GarmeNix.Responses;
using GarmeNix.Services;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class App
    {
        /// <summary>Asks the server again for the account's open positions, which the net positions are made of.</summary>
        internal ReloadCommand netTradeReloadAllData { get; } = new ReloadCommand(() => TcpClient.GetOpenPositions());

        internal ReloadCommand OpenPositionReloadAllData => netTradeReloadAllData;

        public static App Instance => (App)Current;

        /// <summary>The navigation the screens push their pages on: the home screen's (the flyout's detail), else the main page's.</summary>
        public static INavigation NavigatePage =>
            Current.MainPage is FlyoutPage flyout ? flyout.Detail.Navigation : Current.MainPage.Navigation;

        /// <summary>Whether a dialog is showing, so no second one opens over it.</summary>
        public static bool IsModalPresent { get; set; }

        public static NavigationService NavigationService { get; } = new NavigationService();

        /// <summary>Back to the login page.</summary>
        public static Task NavigateToLoginPage()
        {
            Current.MainPage = new Views.LoginPage(Instance);
            return Task.CompletedTask;
        }

        /// <summary>Opens the symbol's details: its sessions, breaks and trading mode.</summary>
        public Task NavigateToDetailView(KeyValuePair<long, MWSymbol> symbol, bool isOneClickTrading) =>
            NavigatePage.PushAsync(new Views.SymbolsDetailsPage(symbol.Value));
    }
}
