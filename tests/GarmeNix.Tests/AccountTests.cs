using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DealingServer;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using GarmeNix.ViewsModels;
using Handset;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class AccountTests
    {
        /// <summary>The app logged in as sara on a server stand-in (session and web paths) of its own.</summary>
        internal static Phone LoggedIn(State state = null, TcpHost tcp = null)
        {
            var dealer = new Dealer(state ?? State.Load());
            if (tcp == null)
            {
                tcp = new TcpHost(dealer);
                tcp.Start(0);
            }
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int httpPort = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            new HttpHost(dealer).Start(httpPort);
            Constants.WebAPIPath = ":" + httpPort + "/api";
            var phone = Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));
            var server = new Responses.Server { CompanyName = "Test", ip = "127.0.0.1", port = tcp.Port.ToString() };
            phone.Ui.Invoke(() => ((LoginViewModel)phone.App.MainPage.BindingContext).SelectedServer = server);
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
            Assert.Matches(@"1\. Oil slips.*\n.*2\. Euro gains.*\n.*3\. Gold steadies", phone.Tap("News").Replace("\r", ""));
            var news = (NewsViewModel)((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last().BindingContext;
            phone.Ui.Invoke(() => news.NewsSearchCommand.Execute("EURO"));
            phone.Pick("lvNews", 1);
            Assert.Contains("The euro rose against the dollar after factory orders beat forecasts.", phone.Wait(0.5));
        }

        [Fact]
        public void AccountTreeShowsTheLoginsClientWithItsAccountsAndAnAccountOpensToItsHolder()
        {
            var phone = LoggedIn();
            phone.Ui.Invoke(() =>
            {
                var tree = new TreeViewModel();
                tree.OnCallBack();
                ((FlyoutPage1)phone.App.MainPage).Detail.Navigation.PushAsync(new TreePage { BindingContext = tree });
            });
            Assert.Contains("tree treeView:\n      Sara Haddad\n    + Sara Haddad(50011)\n    + Sara Haddad(50012)\n", phone.Show().Replace("\r", ""));
            Assert.Contains("- Sara Haddad(50011)\n        Sara Haddad(1001)\n    + Sara Haddad(50012)\n", phone.Tap("Sara Haddad(50011)").Replace("\r", ""));
        }

        [Fact]
        public void PasswordChangeShowsTheServersErrorForAnUnconfirmedPassword()
        {
            LoggedIn();
            var change = new ChangePWViewmodel { OldPW = "sara123", NewPW = "sara999", ConfirmedNewPW = "sara998" };
            change.ChangePWCommand.Execute(null);
            Assert.True(change._NewPWHasError);
            Assert.Equal("The passwords do not match.", change._NewPWError);
        }

        [Fact]
        public void NewMailGoesToTheServerInTheUsersNameAndTheUserIsToldItWasSent()
        {
            var state = State.Load();
            var phone = LoggedIn(state);
            phone.Tap("Menu");
            phone.Tap("Mail Inbox");
            phone.Tap("New mail");
            Assert.Contains("picker pickerSenderType", phone.Pick("pickerDepartment", 1));
            phone.Type("Message", "Please call me.");
            phone.Tap("Send");
            var shown = phone.Wait(1);
            for (var i = 0; i < 20 && !shown.Contains("Message sent"); i++)
                shown = phone.Wait(0.25);
            Assert.Contains("Message sent", shown);
            var sent = state.Mails.Last();
            Assert.Equal(("sara", "Deposit", "Please call me."), (sent.From, sent.Subject, sent.Body));
        }

        [Fact]
        public void JournalListsWhatTheAppWroteToday()
        {
            var phone = LoggedIn();
            Service.Instance().Log("Login Page Error: no connection");
            phone.Tap("Menu");
            phone.Tap("Journal");
            Assert.Contains("Login Page Error: no connection", phone.Tap("Show"));
        }
    }
}
