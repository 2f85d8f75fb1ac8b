using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class QuoteTests
    {
        [Fact]
        public void HomeScreenShowsTheServersQuotesAndTheSearchKeepsTheMatchingOnes()
        {
            var phone = AccountTests.LoggedIn();
            var screen = phone.Wait(1);
            Assert.Contains("EURUSD", screen);
            Assert.Contains("GBPUSD", screen);
            screen = phone.Type("Search", "gb");
            Assert.Contains("GBPUSD", screen);
            Assert.DoesNotContain("EURUSD", screen);
        }
    }
}
