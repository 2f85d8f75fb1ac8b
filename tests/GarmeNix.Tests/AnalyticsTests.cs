using System.Linq;
using GarmeNix.ViewModels;
using Xunit;

namespace GarmeNix.Tests
{
    public class AnalyticsTests
    {
        // One account's closed history: two closed FX positions (30 and -10), a closed loss in metals, an open FX one.
        const string History = @"[{""ID"":0,""SymbolNames"":[""EURUSD"",""XAUUSD""],""SectorNames"":[""FX"",""Metals""],
            ""Positions"":[{""SymbolIndex"":0,""SectorIndex"":0,""Profit"":30,""Status"":1},{""SymbolIndex"":0,""SectorIndex"":0,""Profit"":-10,""Status"":1},
                           {""SymbolIndex"":1,""SectorIndex"":1,""Profit"":-5,""Status"":1},{""SymbolIndex"":0,""SectorIndex"":0,""Profit"":100,""Status"":0}]}]";

        [Fact]
        public void ClosedProfitIsChartedBySectorAndOnlyGainsMakeSlices()
        {
            var model = new VertexAnalyticsViewModel();
            model.ReceiveAnalytics(History);
            var slice = Assert.Single(model.PieChartSeries);
            Assert.Equal(("FX", 20d), (slice.Description, slice.Value));
            Assert.Equal(new[] { "BySector", "BySymbol" }, model.Filters.Select(f => f.ID));
        }
    }
}
