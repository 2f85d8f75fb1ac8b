using GarmeNix.Responses;
using GarmeNix.ViewModels;

namespace GarmeNix.Services
{
    /// <summary>The app's local store of what the user set on the symbols (shown, favourite).</summary>
    public class DataBaseRepository
    {
        public static DataBaseRepository Instance { get; } = new DataBaseRepository();

        public void SaveMWSymbol(MWSymbol symbol) =>
            DatabaseConfiguration.Database.SaveSymbol(new SqliteDB.SymbolDB
            {
                SymbolName = symbol.Symbol,
                IsVisible = !symbol.IsHide,
                IsFavorite = FavSymbolDC.Instance.CheckIsInFavSymbol(symbol),
            });
    }
}
