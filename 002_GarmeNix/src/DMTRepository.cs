using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix
{
    /// <summary>The symbols the app deals in, by group, and the group the quote screen shows.</summary>
    public class DMTRepository
    {
        public class SymbolGroup
        {
            public string Name { get; set; }
            public List<MWSymbol> Symbols { get; set; } = new List<MWSymbol>();
        }

        public List<SymbolGroup> Groups { get; } = new List<SymbolGroup>();

        public IList<MWSymbol> CurrentGroup { get; set; }
    }
}
