using System.IO;
using GarmeNix.Responses;
using GarmeNix.Views;
using GarmeNix.Views.Pages.Fragment_Pages.Home_Pages;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class HomeTests
    {
        [Fact]
        public void FlyoutListsTheMenuAndTheUserAndLogoutReturnsToTheLoginPage()
        {
            var phone = Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));
            VFXClientSession.SelectedAccount = new Account { name = "Sara Haddad" };
            phone.Ui.Invoke(() => Service.LoginToHomePage(new Fragment_HomePage()));
            var screen = phone.Tap("Menu");
            Assert.Contains("Sara Haddad", screen);
            foreach (var item in new FlyoutPage1FlyoutViewModel().MenuItems)
                Assert.Contains(item.Name, screen);
            phone.Tap("Logout");
            Assert.IsType<LoginPage>(phone.App.MainPage);
        }
    }
}
