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
using static GarmeNix.SqliteDB;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class AccountTests
    {
        /// <summary>The app logged in as sara (or only on its login page) on a server stand-in (session and web paths) of its own.</summary>
        internal static Phone LoggedIn(State state = null, TcpHost tcp = null, bool logIn = true)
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
            if (!logIn)
                return phone;
            phone.Type("Username", "sara");
            phone.Type("Password", "sara123");
            phone.Tap("Login");
            return phone;
        }

        [Fact]
        public void MenuOpensTheServersNewsNewestFirstAndTheSearchKeepsMatchingTitles()
        {
            var phone = LoggedIn();
            phone.Tap("Menu");
            phone.Tap("News");
            var page = Assert.IsType<NewsPage>(((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
            var news = (NewsViewModel)page.BindingContext;
            Assert.Equal(new[] { 20, 75, 290 }.Select(hours => DateTime.Now.AddHours(-hours).ToLongDateString()),
                news.News.Select(n => n.LongDisplayedTime.Substring(0, n.LongDisplayedTime.LastIndexOf(' '))));
            phone.Ui.Invoke(() => news.NewsSearchCommand.Execute("EURO"));
            Assert.Single(news.News);
        }

        [Fact]
        public void BalanceSummaryShowsTheLoginsClientWithItsAccountsAndAnAccountOpensToItsHolder()
        {
            var phone = LoggedIn();
            phone.Tap("Menu");
            Assert.Contains("tree treeView:\n      Sara Haddad\n    + Sara Haddad(50011)\n    + Sara Haddad(50012)\n", phone.Tap("Balance Summary").Replace("\r", ""));
            Assert.Contains("- Sara Haddad(50011)\n        Sara Haddad(1001)\n    + Sara Haddad(50012)\n", phone.Tap("Sara Haddad(50011)").Replace("\r", ""));
        }

        [Fact]
        public void PasswordChangeShowsTheServersErrorForAWrongOldPasswordAndARightOneReturnsHome()
        {
            var state = State.Load();
            var phone = LoggedIn(state);
            phone.Tap("Menu");
            phone.Tap("Change password");
            phone.Type("Old password", "sara000");
            phone.Type("New password", "sara999");
            phone.Type("Confirm password", "sara999");
            Assert.Contains("label: The old password is wrong.", phone.Tap("Change"));
            phone.Type("Old password", "sara123");
            phone.Tap("Change");
            Assert.IsType<Fragment_HomePage>(((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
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
            for (var i = 0; i < 20 && !shown.Contains("opened"); i++)
                shown = phone.Wait(0.25);
            var password = Regex.Match(shown, "Demo account 50022 opened: user demo50022, password (\\d+)").Groups[1].Value;
            Assert.Contains("demo50022 | [Use]", phone.Answer("OK"));
            phone.Type("Username", "demo50022");
            phone.Type("Password", password);
            phone.Tap("Login");
            Assert.IsType<FlyoutPage1>(phone.App.MainPage);
            Assert.Equal(("Lina", "1"), (App.TcpClient.LoginResponse.FName, App.TcpClient.LoginResponse.DemoClient));
        }

        [Fact]
        public void UsersPageListsTheSavedUsersAndItsAddClientLogsInAnother()
        {
            var phone = LoggedIn();
            phone.Tap("Menu");
            Assert.Contains("1. sara", phone.Tap("Users"));
            phone.Tap("Clients");
            phone.Tap("Add client");
            phone.Tap("Select server");
            phone.Pick("listView", 1);
            phone.Tap("Select");
            phone.Type("Username", "omar");
            phone.Type("Password", "omar456");
            phone.Tap("Login");
            Assert.Equal("Omar", App.TcpClient.LoginResponse.FName);
            Assert.IsType<Fragment_HomePage>(((FlyoutPage1)phone.App.MainPage).Detail.Navigation.NavigationStack.Last());
        }

        [Fact]
        public void NewMailGoesToTheServerInTheUsersNameAndTheUserIsToldItWasSent()
        {
            var state = State.Load();
            var phone = LoggedIn(state);
            var mail = phone.Ui.Invoke(() => new SendMailViewModel { Subject = "Deposit", Message = "Please call me." });
            phone.Ui.Invoke(() => mail.SendMailCommand.Execute(null));
            var shown = phone.Wait(1);
            for (var i = 0; i < 20 && !shown.Contains("Message sent"); i++)
                shown = phone.Wait(0.25);
            Assert.Contains("Message sent", shown);
            var sent = Assert.Single(state.Mails);
            Assert.Equal(("sara", "Deposit", "Please call me."), (sent.From, sent.Subject, sent.Body));
        }

        [Fact]
        public void JournalShowsTheEntriesOfTheChosenDayOnly()
        {
            LoggedIn();
            var day = new DateTime(2026, 3, 2, 10, 0, 0);
            DatabaseConfiguration.Database.SaveJournal(new Journal { DateTime = day, Information = "Bought gold" });
            DatabaseConfiguration.Database.SaveJournal(new Journal { DateTime = day.AddDays(-1), Information = "Sold euro" });
            var journal = new JournalViewModel { SelectedDate = day.Date };
            journal.RefreshData();
            Assert.Equal(new[] { "Bought gold" }, journal.JournalList.Select(j => j.Information));
        }
    }
}
