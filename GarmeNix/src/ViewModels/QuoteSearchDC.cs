using System.Collections.Generic;
using System.Linq;
using GarmeNix.Responses;
using Syncfusion.ListView.XForms;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// The quotes the watch list merges (the symbols the app keeps, by their place), the symbol
    /// groups, and the quote screen's grouped lists.
    /// </summary>
    public class QuoteSearchDC
    {
        public static QuoteSearchDC Instance { get; } = new QuoteSearchDC();

        public IEnumerable<KeyValuePair<long, MWSymbol>> QuoteList =>
            Cache.Symbols.Select((symbol, index) => new KeyValuePair<long, MWSymbol>(index, symbol));

        public List<SymbolGroupModel> QuoteGroups { get; } = new List<SymbolGroupModel>();

        public SfListView GroupedSfListView { get; set; }
        public SfListView FavGroupedSfListView { get; set; }
    }
}
