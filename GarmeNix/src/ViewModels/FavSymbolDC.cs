/*
 * Keeps one shared list of favourite watch-list symbols, matched by symbol name rather than by
 * object, so adding skips a name already held and removing drops every entry with that name.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GarmeNix.Responses;

namespace GarmeNix.ViewModels
{
    /// <summary>The user's favourite symbols.</summary>
    public class FavSymbolDC
    {
        public static FavSymbolDC Instance { get; } = new FavSymbolDC();

        public ObservableCollection<MWSymbol> FavSymbols { get; } = new ObservableCollection<MWSymbol>();

        public bool CheckIsInFavSymbol(MWSymbol symbol) => FavSymbols.Any(s => s.Symbol == symbol.Symbol);

        public void AddFavSymbol(MWSymbol symbol)
        {
            if (!CheckIsInFavSymbol(symbol))
                FavSymbols.Add(symbol);
        }

        public void RemoveFavSymbol(MWSymbol symbol)
        {
            // The matches are copied with ToList first, because removing from the collection while
            // the query still walks it would throw.
            foreach (var favourite in FavSymbols.Where(s => s.Symbol == symbol.Symbol).ToList())
                FavSymbols.Remove(favourite);
        }
    }
}
