using GarmeNix.Responses;
using Xunit;

namespace GarmeNix.Tests
{
    public class PricingTests
    {
        // Quotes come as whole numbers: at 4 digits, 12050 is 1.2050.
        static MWSymbol Symbol() => new MWSymbol { Digits = 4, Bid = 12050, Ask = 12052 };

        [Theory]
        [InlineData(1, 5, "en-US")]   // a buy closes at the bid: (1.2050 - 1.2000) x 1000
        [InlineData(2, -5.2, "en-US")]   // a sell closes at the ask: (1.2052 - 1.2000) x 1000, turned over
        [InlineData(2, -5.2, "de-DE")]   // the same on a phone whose decimal point is a comma
        public void PositionBooksTheProfitAtTheLiveQuote(int buySell, double profit, string culture)
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(culture);
            var position = new OpenPosition { PosSymbol = Symbol(), BuySell = buySell, OpenPrice = 1.2m, Amount = 1000 };
            position.FormatValues();
            Assert.Equal((decimal)profit, position.ProfitLoss);
            Assert.Equal(buySell == 1 ? System.Drawing.Color.Blue : System.Drawing.Color.Red, position.ProfitColor);
        }
    }
}
