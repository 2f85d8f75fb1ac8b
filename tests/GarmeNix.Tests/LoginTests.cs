/*
 * Checks the login page. It demands a server first, the local server entry fills in the address,
 * the theme recolours the page, and a login over the session opens the home screen only with the
 * right password. StartApp launches the app on its own. Only the last test starts a TCP host for
 * the session and an HTTP host for the web API, and it stops the host and restores
 * Constants.WebAPIPath at its end.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using DealingServer;
using GarmeNix.Responses;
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
        /// <summary>
        /// Each app gets a random temp folder for its data, and its output text goes to a writer
        /// nobody reads.
        /// </summary>
        static Phone StartApp() =>
            Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));

        [Fact]
        public void LoginAsksForTheServerFirst()
        {
            var phone = StartApp();
            phone.Type("Username", "bob");
            // Even with a user name typed, the missing server is reported first.
            Assert.Contains("Please select server", phone.Tap("Login"));
        }

        [Fact]
        public void LoginWithTheLocalServerAsksForTheUserName()
        {
            var phone = StartApp();
            phone.Tap("All servers");
            phone.Pick("listView", 1);
            phone.Tap("Select");
            // Row 1 of the server list is the local server, whose address lands on the view
            // model's selected server.
            Assert.Equal("127.0.0.1", ((LoginViewModel)phone.App.MainPage.BindingContext).SelectedServer.IP);
            Assert.Contains("Please Enter Username", phone.Tap("Login"));
        }

        [Fact]
        public void ThemeSwapsTheLoginPageColours()
        {
            var phone = StartApp();
            var app = (App)phone.App;
            var page = phone.App.MainPage;
            // The theme change and the colour reads both go through Ui.Invoke so they run on the
            // app's UI thread.
            phone.Ui.Invoke(() => app.SetAppTheme(OSAppTheme.Dark));
            Assert.Equal(Color.FromHex("#121212"), phone.Ui.Invoke(() => page.BackgroundColor));
            phone.Ui.Invoke(() => app.SetAppTheme(OSAppTheme.Light));
            Assert.Equal(Color.FromHex("#FFFFFF"), phone.Ui.Invoke(() => page.BackgroundColor));
        }

        [Fact]
        public void LoginOverTheSessionOpensTheHomeScreenOnlyForTheRightPasswordAndLogoutEndsIt()
        {
            var tcp = new TcpHost(new Dealer(State.Load()));
            tcp.Start(0);
            // A listener on port 0 is used only to find a free port number for the HTTP host, and
            // is then released.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int httpPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            new HttpHost().Start(httpPort);
            var webApiPath = Constants.WebAPIPath;
            Constants.WebAPIPath = ":" + httpPort + "/api";

            var phone = StartApp();
            var server = new Server { CompanyName = "Test", ip = "127.0.0.1", port = tcp.Port.ToString() };
            phone.Ui.Invoke(() => ((LoginViewModel)phone.App.MainPage.BindingContext).SelectedServer = server);
            phone.Type("Username", "sara");
            phone.Type("Password", "wrong");
            // A wrong password keeps the app on LoginPage and shows the server's error.
            Assert.Contains("Invalid username or password.", phone.Tap("Login"));
            Assert.IsType<LoginPage>(phone.App.MainPage);

            phone.Type("Password", "sara123");
            phone.Tap("Login");
            Assert.IsType<FlyoutPage1>(phone.App.MainPage);
            // After login, the session's login response holds the first name, and
            // Service.HydraUserID holds the user's id, 1001.
            Assert.Equal(("Sara", "1001"), (App.TcpClient.LoginResponse.FName, Service.HydraUserID));
            phone.Tap("Menu");
            phone.Tap("Logout");
            Assert.IsType<LoginPage>(phone.App.MainPage);
            // Logout both returns to the login page and closes the TCP session.
            Assert.False(App.TcpClient.IsConnected);
            tcp.Stop();
            Constants.WebAPIPath = webApiPath;
        }
    }
}
