using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class TradeTests
    {
        [Fact]
        public void AfterTheQuotesAskForPositionsTheTradesTabListsTheAccountsOpenPositions()
        {
            var phone = AccountTests.LoggedIn();
            phone.Type("informationBox", "X");
            phone.Wait(1);
            var screen = phone.Tap("Trades");
            Assert.Contains("1. EURUSD 1000 @", screen);
            Assert.Contains("2. XAUUSD 10 @", screen);
        }
    }
}
