/*
 * Drives the app end to end through the Handset phone for account features: the news list, the
 * balance tree, password change, demo accounts, switching users, mail and the journal. LoggedIn
 * builds the shared setup. It runs a Dealer over a State, a TCP host for the session and an HTTP
 * host for the web API, then starts the app with its own temp data folder, sets the server on the
 * login view model and logs in. Tests that pass their own State read it afterwards to see what the
 * server recorded. Constants.WebAPIPath is a static the setup rewrites, so these tests sit in the
 * "Phone" collection, whose tests xUnit never runs in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using DealingServer;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using GarmeNix.Views.Pages.Fragment_Pages.Home_Pages;
using GarmeNix.ViewsModels;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class AccountTests
    {
        /// <summary>The app logged in as sara (or only on its login page) on a server stand-in (session and web paths) of its own.</summary>
        internal static Phone LoggedIn(State state = null, TcpHost tcp = null, TextWriter output = null, bool logIn = true)
        {
            // A caller that passes a State shares that object with the Dealer, so it can inspect
            // what the server changed after the app acts.
            var dealer = new Dealer(state ?? State.Load());
            if (tcp == null)
            {
                // Port 0 lets the system choose a free port, and tcp.Port later puts it into the
                // server entry. A caller passing its own host, as OrderTests.Still does with ticks
                // stopped, skips this.
                tcp = new TcpHost(dealer);
                tcp.Start(0);
            }
            // A listener on port 0 is started and stopped only to learn a free port number,
            // because HttpHost.Start is given a fixed port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int httpPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            new HttpHost(dealer).Start(httpPort);
            // The app builds its web API address from this static, so it must name the HTTP host's
            // port before the app makes any calls.
            Constants.WebAPIPath = ":" + httpPort + "/api";
            // A random folder under the temp path gives each phone its own storage, so data saved
            // in one test does not reach another.
            var phone = Phone.Start(() => new App(), output ?? new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));
            var server = new Responses.Server { CompanyName = "Test", ip = "127.0.0.1", port = tcp.Port.ToString() };
            // The server is set straight on the login page's view model, on the UI thread, which
            // skips the server picker. Its port is the session host's.
            phone.Ui.Invoke(() => ((LoginViewModel)phone.App.MainPage.BindingContext).SelectedServer = server);
            // With logIn false the phone stays on the login page with the server already chosen,
            // for tests that use the page's other buttons.
            if (!logIn)
                return phone;
            phone.Type("Username", "sara");
            phone.Type("Password", "sara123");
            phone.Tap("Login");
            return phone;
        }

        [Fact]
        public void NewsListsTheServersTitlesNewestFirstAndAFoundItemOpensToItsDetails()
        {
            var phone = LoggedIn();
            phone.Tap("Menu");
            // Removing carriage returns lets the multi-line pattern match, and the three titles
            // must appear numbered in that order.
            Assert.Matches(@"1\. Oil slips.*\n.*2\. Euro gains.*\n.*3\. Gold steadies", phone.Tap("News").Replace("\r", ""));
            var news = (NewsViewModel)((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last().BindingContext;
            // The search runs through the view model's command on the UI thread. The uppercase
            // query must still find the euro item, which the details checked next show to be the
            // row picked.
            phone.Ui.Invoke(() => news.NewsSearchCommand.Execute("EURO"));
            phone.Pick("lvNews", 1);
            // Waiting half a second gives the detail page time to appear before the screen text is
            // read.
            Assert.Contains("The euro rose against the dollar after factory orders beat forecasts.", phone.Wait(0.5));
        }

        [Fact]
        public void BalanceSummaryShowsTheLoginsClientWithItsAccountsAndAnAccountOpensToItsHolder()
        {
            var phone = LoggedIn();
            phone.Tap("Menu");
            // The tree lists the client first and each account collapsed (+). Tapping an account
            // expands it (-) to show its holder, while the other account stays collapsed.
            Assert.Contains("tree treeView:\n      Sara Haddad\n    + Sara Haddad(50011)\n    + Sara Haddad(50012)\n", phone.Tap("Balance Summary").Replace("\r", ""));
            Assert.Contains("- Sara Haddad(50011)\n        Sara Haddad(1001)\n    + Sara Haddad(50012)\n", phone.Tap("Sara Haddad(50011)").Replace("\r", ""));
        }

        [Fact]
        public void PasswordChangeShowsTheServersErrorForAWrongOldPasswordAndARightOneReturnsHome()
        {
            var state = State.Load();
            var output = new StringWriter();
            var phone = LoggedIn(state, output: output);
            phone.Tap("Menu");
            phone.Tap("Change password");
            phone.Type("Old password", "sara000");
            phone.Type("New password", "sara999");
            phone.Type("Confirm password", "sara999");
            var webApiPath = Constants.WebAPIPath;
            // Port 1 is expected to have no listener, so this first Change cannot reach the web
            // API. The test then checks that the failure did not surface as a
            // NullReferenceException in the app's output.
            Constants.WebAPIPath = ":1/api";
            phone.Tap("Change");
            // The path is restored at once so the next Change reaches the HTTP host again.
            Constants.WebAPIPath = webApiPath;
            Assert.DoesNotContain("NullReferenceException", output.ToString());
            // The second Change reaches the server, and the page shows the server's own message
            // for the wrong old password.
            Assert.Contains("label: The old password is wrong.", phone.Tap("Change"));
            phone.Type("Old password", "sara123");
            phone.Tap("Change");
            Assert.IsType<Fragment_HomePage>(((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
            // The password stored in the shared State shows that the change reached the server,
            // not only the screen.
            Assert.Equal("sara999", state.Users.Find(u => u.Username == "sara").Password);
        }

        [Fact]
        public void DemoAccountTheServerOpensLogsInAsADemoClient()
        {
            var phone = LoggedIn(logIn: false);
            phone.Tap("Demo Account");
            phone.Pick("listView", 1);
            phone.Tap("Select");
            phone.Type("Full name", "Lina Saleh");
            var shown = phone.Tap("Create");
            // Account creation answers asynchronously, so the screen is polled up to 20 times at
            // 0.25 s, about 5 s, until the confirmation appears.
            for (var i = 0; i < 20 && !shown.Contains("opened"); i++)
                shown = phone.Wait(0.25);
            // The password is taken as the digits after "password" in the confirmation. Account
            // 50022 and its user name are the ones the test expects the server to issue.
            var password = Regex.Match(shown, "Demo account 50022 opened: user demo50022, password (\\d+)").Groups[1].Value;
            // Dismissing the alert leaves a prompt that offers the new user name for use.
            Assert.Contains("demo50022 | [Use]", phone.Answer("OK"));
            phone.Type("Username", "demo50022");
            phone.Type("Password", password);
            phone.Tap("Login");
            Assert.IsType<FlyoutPage1>(phone.App.MainPage);
            // The login response carries the demo client's first name and a DemoClient flag of
            // "1".
            Assert.Equal(("Lina", "1"), (App.TcpClient.LoginResponse.FName, App.TcpClient.LoginResponse.DemoClient));
        }

        [Fact]
        public void UsersPageListsTheSavedUsersItsAddClientLogsInAnotherAndTappingOneSwitchesBack()
        {
            var phone = LoggedIn();
            phone.Tap("Menu");
            Assert.Contains("1. sara", phone.Tap("Users"));
            phone.Tap("Clients");
            // Add client goes through a second login with its own server choice, and afterwards
            // the session belongs to the second user.
            phone.Tap("Add client");
            phone.Tap("Select server");
            phone.Pick("listView", 1);
            phone.Tap("Select");
            phone.Type("Username", "omar");
            phone.Type("Password", "omar456");
            phone.Tap("Login");
            Assert.Equal("Omar", App.TcpClient.LoginResponse.FName);
            Assert.IsType<Fragment_HomePage>(((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
            // Switching back to sara logs omar out while "Switching Accounts" is still shown.
            phone.Tap("Menu");
            phone.Tap("Users");
            phone.Tap("sara");
            phone.Answer("OK");
            // One second lets the switch finish, after which the login page's user name field
            // holds the first user again.
            Assert.Contains("entry Username [User name]: \"sara\"", phone.Wait(1));
        }

        [Fact]
        public void NewMailGoesToTheServerInTheUsersNameAndTheUserIsToldItWasSent()
        {
            var state = State.Load();
            var phone = LoggedIn(state);
            phone.Tap("Menu");
            phone.Tap("Mail Inbox");
            phone.Tap("New mail");
            // Picking a department reveals the sender-type picker. The final assertion expects the
            // department at index 1 to become the mail's subject.
            Assert.Contains("picker pickerSenderType", phone.Pick("pickerDepartment", 1));
            phone.Type("Message", "Please call me.");
            phone.Tap("Send");
            // Sending is asynchronous: after a first wait of 1 s, the screen is polled up to 20
            // more times at 0.25 s for the sent notice.
            var shown = phone.Wait(1);
            for (var i = 0; i < 20 && !shown.Contains("Message sent"); i++)
                shown = phone.Wait(0.25);
            Assert.Contains("Message sent", shown);
            // The last mail in the shared State is the one just sent, with the logged-in user as
            // its sender.
            var sent = state.Mails.Last();
            Assert.Equal(("sara", "Deposit", "Please call me."), (sent.From, sent.Subject, sent.Body));
        }

        [Fact]
        public void JournalListsWhatTheAppWroteToday()
        {
            var phone = LoggedIn();
            // A line is written straight into the app's log, so the Journal page has a known entry
            // to list.
            Service.Instance().Log("Login Page Error: no connection");
            phone.Tap("Menu");
            phone.Tap("Journal");
            Assert.Contains("Login Page Error: no connection", phone.Tap("Show"));
        }
    }
}
