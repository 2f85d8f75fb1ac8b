using System.IO;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using Handset;
using Xamarin.Forms;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class LoginTests
    {
        static Phone StartApp() =>
            Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));

        [Fact]
        public void AppOpensTheLoginPageWithItsViewModel()
        {
            var phone = StartApp();
            var page = Assert.IsType<LoginPage>(phone.App.MainPage);
            Assert.IsType<LoginViewModel>(page.BindingContext);
        }

        [Fact]
        public void LoginAsksForTheServerFirst()
        {
            var phone = StartApp();
            phone.Type("Username", "bob");
            Assert.Contains("Please select server", phone.Tap("Login"));
        }

        [Fact]
        public void LoginWithTheLocalServerAsksForTheUserName()
        {
            var phone = StartApp();
            phone.Tap("All servers");
            phone.Pick("listView", 1);
            phone.Tap("Select");
            Assert.Equal("127.0.0.1", ((LoginViewModel)phone.App.MainPage.BindingContext).SelectedServer.IP);
            Assert.Contains("Please Enter Username", phone.Tap("Login"));
        }

        [Fact]
        public void ThemeSwapsTheLoginPageColours()
        {
            var phone = StartApp();
            var app = (App)phone.App;
            var page = phone.App.MainPage;
            phone.Ui.Invoke(() => app.SetAppTheme(OSAppTheme.Dark));
            Assert.Equal(Color.FromHex("#121212"), phone.Ui.Invoke(() => page.BackgroundColor));
            phone.Ui.Invoke(() => app.SetAppTheme(OSAppTheme.Light));
            Assert.Equal(Color.FromHex("#FFFFFF"), phone.Ui.Invoke(() => page.BackgroundColor));
        }
    }
}
