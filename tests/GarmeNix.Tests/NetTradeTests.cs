using System.Collections.Generic;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class NetTradeTests
    {
        [Theory]
        [InlineData(3, 1, 0.01)]      // net long 2 closes at the bid: 2 x (1.2050 - 1.2000)
        [InlineData(1, 3, -0.0104)]   // net short 2 closes at the ask: -2 x (1.2052 - 1.2000)
        public void NetPositionIsPricedAtTheLiveQuote(int bought, int sold, double grossPL)
        {
            Cache.Symbols = new List<MWSymbol> { new MWSymbol { Id = 7, Digits = 4, Bid = 12050, Ask = 12052 } };
            var viewModel = new NetTradeViewModel();
            viewModel.NetTrades.Add(new OpenPosition { SymbolId = 7, BuyQty = bought, SellQty = sold, OpenPrice = 1.2m });
            viewModel.OnCallBack();
            Assert.Equal((decimal)grossPL, viewModel.NetTrades[0].GrossPL);
        }
    }
}
