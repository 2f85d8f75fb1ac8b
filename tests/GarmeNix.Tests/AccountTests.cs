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
using static GarmeNix.SqliteDB;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class AccountTests
    {
        /// <summary>The app logged in as sara on a server stand-in (session and web paths) of its own.</summary>
        internal static Phone LoggedIn(State state = null, TcpHost tcp = null, TextWriter output = null)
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
            var phone = Phone.Start(() => new App(), output ?? new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));
            var server = new Responses.Server { CompanyName = "Test", ip = "127.0.0.1", port = tcp.Port.ToString() };
            phone.Ui.Invoke(() => ((LoginViewModel)phone.App.MainPage.BindingContext).SelectedServer = server);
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
