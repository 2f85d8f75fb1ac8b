/*
 * Shows the instrument lists of a watchlist and keeps their favourite flags in step. Picking a
 * header sets selectedSourceIndex, which chooses an entry of headerItems. Index 7 is the
 * favourites list and goes through MakeFavCollection; the others go through BuildMW, and both
 * paths end in SetListItemSources and SearchAndSetSource. The star button flips an instrument's
 * IsFav, and RefreshGroupCollection fills groupedFilteredListView from the grouped lists and the
 * search text in nameFilter. The methods work through shared fields such as headerItems,
 * newItemsArray and the grouped collections, not through return values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.ListView.XForms;
using GarmeNix.Common;
using GarmeNix.HelperClasses;
using GarmeNix.Responses;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static GarmeNix.Globals.StaticClass.Globals;
using static GarmeNix.Utils;
using CM = GarmeNix.HelperClasses.CustomizeMW;

namespace GarmeNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuoteView : ContentView
    {
        public QuoteView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only forwards to UpdateListView; when both flags are true, one-click mode wins over
        /// advanced mode.
        /// </summary>
        internal void SetListView(bool value, bool isAdvanced)
        {
            UpdateListView(value, isAdvanced);
        }

        /// <summary>
        /// Picks the grid's column layout for the row style. One-click gives five columns at
        /// 1:2:2:2:2 and hides buttonLayout. Advanced gives six columns at 1:4:1:1:1:2, and the
        /// plain style gives five at 1:4:2:2:2. For example, a 900-unit grid in one-click mode
        /// splits into 9 stars of 100, giving 100, 200, 200, 200, 200. customizeBtn is hidden in
        /// all three cases.
        /// </summary>
        void UpdateListView(bool isOneClick, bool isAdvanced)
        {
            if (isOneClick)
            {
                customizeBtn.IsVisible = false;
                buttonLayout.IsVisible = false;
                grid.ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                };
            }
            else if (isAdvanced)
            {
                customizeBtn.IsVisible = false;
                buttonLayout.IsVisible = true;
                grid.ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(4, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                };
            }
            else
            {
                customizeBtn.IsVisible = false;
                buttonLayout.IsVisible = true;
                grid.ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(4, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) }
                };
            }
        }

        /// <summary>
        /// Marks the watchlist as the flyout's only tapped menu, clearing the customize and
        /// templates flags, before asking the flyout to show its watch list.
        /// </summary>
        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            flyoutPage2Content.quoteViewFlyout.customizeMenuTapped = false;
            flyoutPage2Content.quoteViewFlyout.templatesMenuTapped = false;
            flyoutPage2Content.quoteViewFlyout.watchlistMenuTapped = true;

            flyoutPage2Content.quoteViewFlyout.SetWatchList();
        }

        async void CustomizeMW(object sender, EventArgs e)
        {
            await App.Current.MainPage.Navigation.PushPopupAsync(new CustomizeMW());
        }

        /// <summary>
        /// Treats the last item in AddedItems as the one just chosen. Items with Priority -1 are
        /// actions, not lists. Of these, only "Customize" opens a popup, and the selection is
        /// cleared so that tapping the same item again raises a new change.
        /// </summary>
        void headerCollectionView_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            ListItem selectedItem = e.AddedItems[e.AddedItems.Count - 1] as ListItem;
            if (selectedItem.Priority == -1)
            {
                if (selectedItem.Header.Equals("Customize", StringComparison.OrdinalIgnoreCase))
                    CustomizeMW(null, EventArgs.Empty);

                headerCollectionView.SelectedItem = null;
                return;
            }

            // A header that maps to no general list keeps the list chosen before, so nothing
            // indexes headerItems with -1.
            int index = GetGeneralListIndex(selectedItem.Header);

            if (index == -1)
                return;

            selectedSourceIndex = index;

            UpdateCustomButtonLayout(selectedSourceIndex);
            // Index 7 is the favourites list, which MakeFavCollection builds from the favourite
            // flags.
            if (selectedSourceIndex == 7)
                MakeFavCollection();
            else
                BuildMW();
        }

        /// <summary>
        /// Handles a row's star button, whose BindingContext must be a Ride. The branch follows
        /// ride.IsFav as it was before the tap. Removing a favourite also deletes the stored
        /// "mwCollectionFav" key, clears gotFavOnly and the grouped lists, and rebuilds the current
        /// list. Adding one only updates the icons. Both paths end by refreshing the filtered
        /// groups.
        /// </summary>
        void ImageButton_Clicked(object sender, EventArgs e)
        {
            var btnSender = (ImageButton)sender;

            var ride = (Ride)btnSender.BindingContext;

            bool isAdvanced = ride.Advanced;

            if (ride.IsFav)
            {
                if (Application.Current.Properties.ContainsKey("mwCollectionFav"))
                {
                    Application.Current.Properties.Remove("mwCollectionFav");
                    Instruments.StaticInstruments.gotFavOnly = false;
                }

                watchListGroup.Clear();
                groupedWatchlist.Clear();

                if (isAdvanced)
                {
                    // Advanced mode keeps its instruments in newItemsArray[0]. The ride's name
                    // must be found there, because FindIndex returns -1 otherwise and the indexer
                    // needs a real position.
                    int index = newItemsArray[0].Items.FindIndex(instrument => instrument.Name == ride.Name);
                    newItemsArray[0].Items[index].IsFav = !newItemsArray[0].Items[index].IsFav;
                }
                else
                {
                    int index = headerItems[selectedSourceIndex].Items.FindIndex(instrument => instrument.Name == ride.Name);
                    headerItems[selectedSourceIndex].Items[index].IsFav = !headerItems[selectedSourceIndex].Items[index].IsFav;

                    // The first match in every other header list is flipped too, each instrument
                    // once: the favourites' list holds the instruments of the lists they came from.
                    if (index == 0)
                    {
                        // The set starts with the instrument already flipped, so a match equal to
                        // it in the selected list is skipped and not flipped back.
                        var flipped = new HashSet<InstrumentInfo> { headerItems[selectedSourceIndex].Items[index] };
                        foreach (var header in headerItems)
                        {
                            foreach (var instrument in header.Items)
                            {
                                if (instrument.Name == ride.Name)
                                {
                                    if (flipped.Add(instrument))
                                        instrument.IsFav = !instrument.IsFav;
                                    break;
                                }
                            }
                        }
                    }
                }

                SetListIconsBasedOnFav();

                if (selectedSourceIndex == 7)
                    MakeFavCollection();
                else
                    BuildMW();
            }
            else
            {
                if (isAdvanced)
                {
                    int index = newItemsArray[0].Items.FindIndex(instrument => instrument.Name == ride.Name);
                    newItemsArray[0].Items[index].IsFav = !newItemsArray[0].Items[index].IsFav;
                }
                else
                {
                    int index = headerItems[selectedSourceIndex].Items.FindIndex(instrument => instrument.Name == ride.Name);
                    headerItems[selectedSourceIndex].Items[index].IsFav = !headerItems[selectedSourceIndex].Items[index].IsFav;

                    // Same flip-in-all-lists step as in the removal branch; only the rebuild that
                    // follows is left out.
                    if (index == 0)
                    {
                        var flipped = new HashSet<InstrumentInfo> { headerItems[selectedSourceIndex].Items[index] };
                        foreach (var header in headerItems)
                        {
                            foreach (var instrument in header.Items)
                            {
                                if (instrument.Name == ride.Name)
                                {
                                    if (flipped.Add(instrument))
                                        instrument.IsFav = !instrument.IsFav;
                                    break;
                                }
                            }
                        }
                    }
                }

                SetListIconsBasedOnFav();
            }

            RefreshGroupCollection();
        }

        /// <summary>
        /// When the selected list is empty, it loads all instruments and then calls itself. It
        /// recurses only when the fetch gave instruments, so a failed or empty fetch ends the loop.
        /// </summary>
        public void BuildMW()
        {
            if (headerItems[selectedSourceIndex].Items.Count == 0)
            {
                // The fetch is awaited inside the posted lambda, so BuildMW returns before any
                // data arrives, and callers can't rely on the list being filled.
                Device.BeginInvokeOnMainThread(async () =>
            {
                var result = HandleGetAllInstrumentsResponse(await BaseMethods.FetchData("GetAllInstruments", GetAllInstrumentsRequest()));

                if (result.Success)
                {
                    var data = result.Value as ArrayResult<InstrumentInfo>;
                    Device.BeginInvokeOnMainThread(() => SetListIconsBasedOnFav());

                    // The favourites list keeps only fetched items with Favourite true: from 10
                    // instruments with 3 favourites, 3 are stored. Other lists take the whole
                    // result.
                    if (selectedSourceIndex == 7)
                        headerItems[7].Items = data.Result.Where(x => x.Favourite == true).ToList();
                    else
                        headerItems[selectedSourceIndex].Items = data.Result;

                    // Sources are set and the filtered collections cleared before the recursive
                    // call, which takes the branch below for a list that is now filled.
                    SetListItemSources();
                    filtered.Clear();
                    groupedFilteredListView.Clear();
                    if (data.Result.Count > 0)
                        BuildMW();
                }

                return;
            });
            }
            else
            {
                watchListGroup.Clear();
                groupedWatchlist.Clear();
                SetListItemSources();
            }
        }

        /// <summary>
        /// Sets what the list shows for the current selection. While the "mwCollectionFav" key is
        /// stored and list 0 is selected, the view switches to an ungrouped favourites list placed
        /// in headerItems[7]. If list 7 is selected and empty, it is handed to the flyout's
        /// SetWatchList. Otherwise IsGrouped is set and SearchAndSetSource runs.
        /// </summary>
        public void SetListItemSources()
        {
            if (Application.Current.Properties.ContainsKey("mwCollectionFav"))
            {
                if (selectedSourceIndex == 0)
                {
                    IsGrouped = false;

                    var favList = GetFavouritedInstruments();

                    // This method only ever shows the no-favourites label; nothing here hides it.
                    if (favList.Count == 0)
                        flyoutPage2Content.quoteViewFlyout.noFavouritesLabelContainer.IsVisible = true;

                    headerItems[7].Items = favList;
                    SearchAndSetSource();
                    return;
                }
            }

            if (selectedSourceIndex == 7)
            {
                if (headerItems[7].Items.Count == 0)
                {
                    flyoutPage2Content.quoteViewFlyout.SetWatchList();
                    return;
                }
            }

            IsGrouped = true;

            // Groups sorted names by their first letter, so "EURUSD", "AUDUSD", "EURGBP" become A:
            // [AUDUSD] and E: [EURGBP, EURUSD]. Each name needs at least one character.
            var groupedListOfInstruments = headerItems[selectedSourceIndex].Items.
                    OrderBy(gm => gm.Name).
                        GroupBy(gm => gm.Name[0]).
                            Select(b => new Helper(selectedSourceIndex == 7 ? selectedSourceIndex : 1, headerItems[selectedSourceIndex].Header[0].ToString(), new ObservableCollection<InstrumentInfo>(b))).
                                OrderBy(h => h.Letter).ToList();

            SearchAndSetSource();
        }

        /// <summary>
        /// Builds the favourites list in headerItems[7]. If newItemsArray[0] is empty, it is filled
        /// by a fetch made without await, keeping only favourite instruments, and a toast is shown
        /// on failure. Otherwise its IsFav flags are copied onto the instruments with the same Id
        /// in every header list. The result then goes through SetListItemSources.
        /// </summary>
        public void MakeFavCollection()
        {
            watchListGroup.Clear();
            groupedWatchlist.Clear();

            if (newItemsArray[0].Items.Count == 0)
            {
                var result = HandleGetAllInstrumentsResponse(BaseMethods.HelperFetchData("GetAllInstruments", GetAllInstrumentsRequest()));

                if (result.Success)
                {
                    var data = result.Value as ArrayResult<InstrumentInfo>;
                    Device.BeginInvokeOnMainThread(() => SetListIconsBasedOnFav());

                    newItemsArray[0].Items = new ObservableCollection<InstrumentInfo>(data.Result.Where(x => x.Favourite == true));
                }
                else
                    App.Current.MainPage.DisplayToastAsync("Can not get favourites at the moment. Please try again later.", 3000);
            }
            else
            {
                // Each list is scanned up to its first Id match, so cost grows with favourites
                // times list sizes: 5 favourites over 8 lists of 200 instruments is at most 8,000
                // comparisons.
                foreach (var instrument in newItemsArray[0].Items)
                {
                    foreach (var header in headerItems)
                    {
                        foreach (var innerinstrument in header.Items)
                        {
                            if (instrument.Id == innerinstrument.Id)
                            {
                                innerinstrument.IsFav = instrument.IsFav;
                                break;
                            }
                        }
                    }
                }
            }

            var favList = GetFavouritedInstruments();

            if (favList.Count == 0)
                flyoutPage2Content.quoteViewFlyout.noFavouritesLabelContainer.IsVisible = true;

            headerItems[7].Items = favList;

            SetListItemSources();
        }

        /// <summary>
        /// Fills groupedFilteredListView for display and then asks both websockets for open
        /// positions. For the favourites list with instrumentsEmpty set, it just clears the
        /// collection and skips the websocket calls. With showIndex 1, groupedWatchlist is copied.
        /// Otherwise groupedWatchList is used: copied whole when nameFilter is empty, filtered when
        /// it is not. Every path but the first makes the two websocket calls exactly once.
        /// </summary>
        public void RefreshGroupCollection()
        {
            if (selectedSourceIndex == 7 && instrumentsEmpty)
            {
                groupedFilteredListView.Clear();
                return;
            }
            else if (showIndex == 1)
            {
                groupedFilteredListView = new ObservableCollection<Helper>(groupedWatchlist);
                _ = OpenPositionsWebSocket.GetOpenPositions();
                _ = PendingOrdersWebSocket.GetOpenPositions();
            }
            else
            {
                groupedFilteredListView.Clear();
                if (nameFilter.Length == 0)
                {
                    foreach (var item in groupedWatchList)
                        groupedFilteredListView.Add(item);

                    _ = OpenPositionsWebSocket.GetOpenPositions();
                    _ = PendingOrdersWebSocket.GetOpenPositions();
                    return;
                }

                // Each letter group keeps only names containing the filter, ignoring case; groups
                // left empty are dropped.
                foreach (var item in groupedWatchList)
                {
                    bool added = false;
                    var useSymbols = false;

                    var list = new ObservableCollection<InstrumentInfo>();

                    foreach (var instrument in item.Items)
                    {
                        if (instrument.Name.IndexOf(nameFilter, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            added = true;
                            // Depends on the filter alone: any character that is not a letter or
                            // digit switches the sort to name length.
                            useSymbols = nameFilter.Any(x => !char.IsLetterOrDigit(x));

                            // A match whose name is also in searchHeaders[0] is marked as a
                            // favourite: Favourite on the favourites list, IsFav elsewhere.
                            // Nothing here clears either flag.
                            if (selectedSourceIndex == 7)
                            {
                                if (instrument.Favourite == false)
                                    foreach (var x in searchHeaders[0])
                                        if (instrument.Name == x.Name)
                                        {
                                            instrument.Favourite = true;
                                            break;
                                        }
                            }
                            else
                            {
                                if (instrument.IsFav == false)
                                    foreach (var x in searchHeaders[0])
                                        if (instrument.Name == x.Name)
                                        {
                                            instrument.IsFav = true;
                                            break;
                                        }
                            }

                            list.Add(instrument);
                        }
                    }

                    if (list.Count == 0)
                        continue;
                    
                    // Without symbols, names whose second character equals the whole filter come
                    // first, then shorter names; each name needs two characters. For filter "u",
                    // AUDUSD and EURUSD rank 0 and keep their order, while USDJPY ranks 1 and
                    // comes last.
                    ObservableCollection<InstrumentInfo> collection = new ObservableCollection<InstrumentInfo>(list.OrderBy(s => useSymbols ? s.Name.Length : (s.Name[1].ToString().ToLower() == nameFilter.ToLower() ? 0 : 1)).ThenBy(s => s.Name.Length));

                    if (added)
                        groupedFilteredListView.Add(new Helper(11, selectedSourceIndex == 7 ? selectedSourceIndex : 1, item.Letter, collection));
                }

                // The result becomes a new collection with an extra group at the front, made from
                // list 0's header and the items of searchHeaders[0].
                var searchAll = new ObservableCollection<Helper>(groupedFilteredListView);
                searchAll.Insert(0, new Helper(9, selectedSourceIndex == 7 ? selectedSourceIndex : 1, headerItems[0].Header, searchHeaders[0]));
                groupedFilteredListView = searchAll;
            }

            _ = OpenPositionsWebSocket.GetOpenPositions();
            _ = PendingOrdersWebSocket.GetOpenPositions();
        }

        /// <summary>
        /// Acts only while a search text is set; isGrouped chooses between copies of
        /// groupedSearchList and groupedWatchList.
        /// </summary>
        public void CheckListIsGrouped()
        {
            if (nameFilter.Length > 0)
                groupedFilteredListView = isGrouped ? new ObservableCollection<Helper>(groupedSearchList) : new ObservableCollection<Helper>(groupedWatchList);
        }

        /// <summary>
        /// Stores the tapped button's value for the current list in desiredValues. An int, decimal
        /// or double BindingContext is stored as a double (0.5m becomes 0.5). Any other type leaves
        /// the stored value unchanged, but the sell and buy values and the buttons are still
        /// recomputed. overrideValue is cleared before SetButtonValues runs.
        /// </summary>
        void SfButton_Clicked(object sender, EventArgs e)
        {
            var button = (Button)sender;

            if (button is null)
                return;

            switch (button?.BindingContext)
            {
                case int i:
                    desiredValues[selectedSourceIndex] = i;
                    break;
                
                case decimal d:
                    desiredValues[selectedSourceIndex] = (double)d;
                    break;

                case double d:
                    desiredValues[selectedSourceIndex] = d;
                    break;
            }

            SetSELLBUYValues();

            overrideValue = false;
            SetButtonValues();
        }

        void informationBox_Focused(object sender, FocusEventArgs e)
        {
            informationBox.TextColor = Color.White;
        }

        void informationBox_Unfocused(object sender, FocusEventArgs e)
        {
            // Unfocused text goes back to a gray of 0.69 per channel, about 176 of 255.
            informationBox.TextColor = new Color(0.69, 0.69, 0.69);
        }
    }
}
