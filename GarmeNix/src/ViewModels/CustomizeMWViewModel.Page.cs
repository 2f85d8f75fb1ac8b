namespace GarmeNix.ViewModels
{
    public partial class CustomizeMWViewModel
    {
        /// <summary>The page this view model backs, and the watch list's symbols it works on.</summary>
        object pagereference;

        MarketWatchData MWData { get; } = new MarketWatchData();
    }
}
