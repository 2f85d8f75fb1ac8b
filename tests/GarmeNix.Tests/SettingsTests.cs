/*
 * Opens the settings page from the flyout menu and checks that the one-click trading switch sets
 * both the page's view model and the static App.IsOneClickTradingEnabled, and that switching
 * grouping on clears both again.
 */
using System.Linq;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class SettingsTests
    {
        [Fact]
        public void MenuOpensSettingsWhereOneClickTradingIsSavedAndGroupingTurnsItOff()
        {
            var phone = AccountTests.LoggedIn();
            phone.Tap("Menu");
            phone.Tap("OneClick Settings");
            // The page is taken from the top of the flyout's Detail navigation stack, and IsType
            // fails if anything else is on top.
            var page = Assert.IsType<SettingPage>(((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
            var settings = (SettingViewModel)page.BindingContext;
            phone.Toggle("oneClickTradingSwitch");
            Assert.True(settings.OneClickTrading);
            Assert.True(App.IsOneClickTradingEnabled);
            phone.Toggle("groupingListSwitch");
            Assert.False(settings.OneClickTrading);
            Assert.False(App.IsOneClickTradingEnabled);
            phone.Tap("Menu");
            phone.Tap("Logout");
        }
    }
}
