namespace GarmeNix.Views
{
    /// <summary>Compiled, so its view's handlers are this page's also when a page derived from it shows.</summary>
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CustomizeMWPage
    {
        /// <summary>The watch list this page customizes (the quote view last shown).</summary>
        public static QuoteView quoteGridPage { get; internal set; }

        /// <summary>Keeps the watch list the page's view model chose.</summary>
        public MarketWatchConfiguration ConfigurationManager { get; } = new MarketWatchConfiguration();

        /// <summary>Leaves the page, as the phone's back button does.</summary>
        public new bool OnBackButtonPressed()
        {
            _ = Navigation.PopModalAsync();
            return true;
        }
    }

    public class MarketWatchConfiguration
    {
        /// <summary>The watch list shows the ticked symbols and hides the rest.</summary>
        public void SetRequestForMarketWatch(ViewModels.MarketWatchData data)
        {
            foreach (var symbol in data.Symbols)
                ViewModels.MarketWatchViewModel.Save(symbol.Symbol, data.SelectedSymbols.Contains(symbol));
        }
    }
}
