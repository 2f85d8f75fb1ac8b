using System.Collections.Generic;
using System.Collections.ObjectModel;
using GarmeNix.HelperClasses;
using GarmeNix.Responses;

namespace GarmeNix.Globals.StaticClass
{
    using Helper = GarmeNix.QuoteView.Helper;

    /// <summary>
    /// The watch list's state: its header lists and the one chosen, the groups it shows, the
    /// search text, and the amount each list trades.
    /// </summary>
    public static partial class Globals
    {
        /// <summary>The header's lists; the last (7) holds the favourites, and "Customize" is an action.</summary>
        public static List<ListItem> headerItems { get; } = new List<ListItem>
        {
            new ListItem("All"), new ListItem("Forex"), new ListItem("Metals"), new ListItem("Indices"),
            new ListItem("Commodities"), new ListItem("Crypto"), new ListItem("Stocks"), new ListItem("Favourites"),
            new ListItem("Customize", -1),
        };

        /// <summary>The advanced layout's list: its favourites.</summary>
        public static List<ListItem> newItemsArray { get; } = new List<ListItem> { new ListItem("Favourites") };

        public static int selectedSourceIndex;
        public static int showIndex;
        public static bool instrumentsEmpty;
        public static bool overrideValue;
        public static string nameFilter = "";

        /// <summary>Whether the list shows groups (the search's) rather than the watch list's.</summary>
        public static bool isGrouped;
        public static bool IsGrouped { get => isGrouped; set => isGrouped = value; }

        /// <summary>The watch list's groups by first letter (one collection under both names), and the search's.</summary>
        public static ObservableCollection<Helper> groupedWatchList { get; } = new ObservableCollection<Helper>();
        public static ObservableCollection<Helper> groupedWatchlist => groupedWatchList;
        public static ObservableCollection<Helper> watchListGroup { get; } = new ObservableCollection<Helper>();
        public static ObservableCollection<Helper> groupedSearchList { get; } = new ObservableCollection<Helper>();
        public static ObservableCollection<InstrumentInfo> filtered { get; } = new ObservableCollection<InstrumentInfo>();

        /// <summary>The instruments a search looks in: [0] the chosen list's.</summary>
        public static List<ObservableCollection<InstrumentInfo>> searchHeaders { get; } = new List<ObservableCollection<InstrumentInfo>> { new ObservableCollection<InstrumentInfo>() };

        /// <summary>The amount each list trades, by list.</summary>
        public static double[] desiredValues { get; } = { 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        static ObservableCollection<Helper> shown = new ObservableCollection<Helper>();

        /// <summary>The groups the watch list shows; the view follows each new collection.</summary>
        public static ObservableCollection<Helper> groupedFilteredListView
        {
            get => shown;
            set
            {
                shown = value;
                ShownChanged?.Invoke();
            }
        }

        public static event System.Action ShownChanged;

        /// <summary>The flyout whose watch-list menu the quote view uses.</summary>
        public static FlyoutPage2 flyoutPage2Content { get; } = new FlyoutPage2();
    }
}
