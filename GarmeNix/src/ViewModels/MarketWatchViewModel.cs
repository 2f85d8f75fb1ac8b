using System.Linq;
using Syncfusion.ListView.XForms;

namespace GarmeNix.ViewModels
{
    /// <summary>The user's watch list: which symbols it shows.</summary>
    public static class MarketWatchViewModel
    {
        /// <summary>
        /// Keeps the choices the customize list holds: each symbol shown or hidden, in the app and
        /// in the local store; the watch list then shows the symbols kept.
        /// </summary>
        public static void SaveUserMarketWatch(SfListView listView)
        {
            if (!(listView.BindingContext is ItemGroupingViewModel choices))
                return;
            foreach (var choice in choices.ItemsInGroups.SelectMany(group => group.Items))
                Save(choice.Name, choice.IsSelected);
            Utils.SearchAndSetSource();
        }

        /// <summary>Shows or hides the symbol, in the app and in the local store.</summary>
        public static void Save(string name, bool shown)
        {
            var symbol = Cache.Symbols.FirstOrDefault(s => s.Symbol == name);
            if (symbol != null)
                symbol.IsHide = !shown;
            DatabaseConfiguration.Database.SaveSymbol(new SqliteDB.SymbolDB { SymbolName = name, IsVisible = shown });
        }
    }
}
