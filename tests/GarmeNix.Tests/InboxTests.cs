/*
 * Drives the mail inbox and the alerts list from the flyout on a logged-in phone: the inbox lists
 * its two mails in order, search narrows them, picking a mail shows its body and Reply fills in a
 * subject.
 */
using Xunit;

namespace GarmeNix.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so these tests and the others in
    /// Phone take turns on the phone.
    /// </summary>
    [Collection("Phone")]
    public class InboxTests
    {
        [Fact]
        public void InboxListsTheUsersMailsAMailOpensWithItsBodyAndReplyAnswersIt()
        {
            var phone = AccountTests.LoggedIn();
            phone.Tap("Menu");
            phone.Tap("Mail Inbox");
            // Carriage returns are dropped so that the pattern's \n matches a line break whatever
            // the newline.
            Assert.Matches(@"1\. Dealing Desk \| Holiday hours.*\n.*2\. Dealing Desk \| Welcome", phone.Wait(0.5).Replace("\r", ""));
            var screen = phone.Type("mailSearch", "Welcome");
            Assert.Contains("Dealing Desk | Welcome", screen);
            Assert.DoesNotContain("Holiday hours", screen);
            // Clearing the search brings back the full list, so item 2 is the Welcome mail again
            // when it is picked.
            phone.Type("mailSearch", "");
            phone.Pick("lvMails", 2);
            Assert.Contains("Your account 50011 is open for trading.", phone.Wait(0.5));
            Assert.Contains("entry Subject [Subject]: \"RE: Welcome\"", phone.Tap("Reply"));
        }

        [Fact]
        public void AlertsListTheAccountsAlertAndCreateAlertOpensTheAlertPage()
        {
            var phone = AccountTests.LoggedIn();
            phone.Tap("Menu");
            phone.Tap("Alerts");
            Assert.Contains("1. EURUSD | BID >= 1.0900", phone.Wait(0.5));
            Assert.Contains("== AlertPage", phone.Tap("Create alert"));
        }
    }
}
