using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix.Bases
{
    /// <summary>
    /// What the trading view models share: the symbols the server sent (the app's cache of them),
    /// and how many price callbacks have run (some views follow only every second one).
    /// </summary>
    public static partial class BaseVM
    {
        public static List<MWSymbol> SymbolList => Cache.Symbols;

        public static long CallBackCounter { get; set; }
    }
}
