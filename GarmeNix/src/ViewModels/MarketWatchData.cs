using System.Collections.Generic;
using System.Linq;
using GarmeNix.Responses;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// The watch list's symbols as the customize screen works on them: every symbol the app keeps,
    /// those the user saved (the local store shows them), those ticked now, and the rest.
    /// </summary>
    public class MarketWatchData
    {
        public MarketWatchData()
        {
            DatabaseConfiguration.Database.LoadSymbols();
            var saved = DatabaseConfiguration.Database.SymbolsList ?? new List<SqliteDB.SymbolDB>();
            SavedSymbols.AddRange(Symbols.Where(s => saved.Any(d => d.SymbolName == s.Symbol && d.IsVisible)));
        }

        public List<MWSymbol> Symbols { get; } = Cache.Symbols.ToList();
        public List<MWSymbol> SavedSymbols { get; } = new List<MWSymbol>();
        public List<MWSymbol> SelectedSymbols { get; } = new List<MWSymbol>();
        public List<MWSymbol> UnselectedSymbols => Symbols.Except(SelectedSymbols).Except(SavedSymbols).ToList();

        /// <summary>"true": with nothing saved, every symbol starts ticked.</summary>
        public string IsDefaultAll { get; set; } = "true";

        /// <summary>Changes held until saved, and the symbols whose rows blink.</summary>
        public List<MWSymbol> TemporaryStorage { get; } = new List<MWSymbol>();
        public List<MWSymbol> needToBlink { get; } = new List<MWSymbol>();
    }
}
