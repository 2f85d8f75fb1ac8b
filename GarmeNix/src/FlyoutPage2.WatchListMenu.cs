using Xamarin.Forms;
using static GarmeNix.Globals.StaticClass.Globals;

namespace GarmeNix
{
    public partial class FlyoutPage2
    {
        /// <summary>The watch list's menu: customize, templates and the watch list itself.</summary>
        public QuoteViewFlyout quoteViewFlyout { get; } = new QuoteViewFlyout();
    }

    /// <summary>
    /// The watch list's menu: which of its entries was tapped last, and the note shown when there
    /// are no favourites.
    /// </summary>
    public class QuoteViewFlyout : ContentView
    {
        public bool customizeMenuTapped { get; set; }
        public bool templatesMenuTapped { get; set; }
        public bool watchlistMenuTapped { get; set; }

        public View noFavouritesLabelContainer { get; } = new Label { Text = "No favourites yet", IsVisible = false };

        public QuoteViewFlyout()
        {
            Content = noFavouritesLabelContainer;
        }

        /// <summary>Shows the whole watch list (its first list), grouped by letter.</summary>
        public void SetWatchList()
        {
            selectedSourceIndex = 0;
            Utils.SearchAndSetSource();
        }
    }
}
