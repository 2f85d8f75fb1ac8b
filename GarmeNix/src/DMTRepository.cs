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

        IList<MWSymbol> currentGroup;

        /// <summary>The group chosen, or else every symbol the login gave.</summary>
        public IList<MWSymbol> CurrentGroup { get => currentGroup ?? Cache.Symbols; set => currentGroup = value; }
    }
}
