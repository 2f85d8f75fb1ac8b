/*
 * Logs in, opens the flyout with Menu and checks that the screen shows the user's name and every
 * item the flyout view model lists.
 */
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class HomeTests
    {
        [Fact]
        public void FlyoutListsTheMenuAndTheUser()
        {
            var phone = AccountTests.LoggedIn();
            var screen = phone.Tap("Menu");
            Assert.Contains("Sara Haddad", screen);
            foreach (var item in new FlyoutPage1FlyoutViewModel().MenuItems)
                Assert.Contains(item.Name, screen);
        }
    }
}
