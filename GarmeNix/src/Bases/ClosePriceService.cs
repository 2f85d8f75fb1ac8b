using System.Collections.Generic;
using System.Linq;
using GarmeNix.Responses;

namespace GarmeNix.Bases
{
    /// <summary>The live prices a position closes at, by symbol id: the symbols' last bid and ask.</summary>
    public static class ClosePriceService
    {
        public static IReadOnlyDictionary<long, MWSymbol> ClosePrices =>
            BaseVM.SymbolList.GroupBy(s => s.SymbolID).ToDictionary(g => g.Key, g => g.Last());
    }
}
