/*
 * Backs the quote list screen. It holds the symbol rows in Symbols and the group header entries in
 * SymbolGroups, both as pairs of a long key and an MWSymbol, and exposes bound commands that
 * filter, sort, hide, favourite, chart and trade those rows. OnCallBack merges fresh quotes and
 * group data from QuoteSearchDC.Instance into the existing rows in place, so bound lists update
 * row by row instead of being replaced. The one-click and advanced-mode flags choose the item
 * template of four list views on QuotePage, which must be assigned before those flags, the drawer
 * or the favourites code run. Much of the list work is posted with Device.BeginInvokeOnMainThread
 * and therefore runs after the calling method has returned.
 */
namespace GarmeNix.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using GarmeNix.Responses;
    using GarmeNix.Services;
    using Xamarin.CommunityToolkit.ObjectModel;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Syncfusion.ListView.XForms;
    using GarmeNix.Requests;
    using Syncfusion.XForms.Buttons;
    using Newtonsoft.Json.Linq;
    using Acr.UserDialogs;
    using GarmeNix.Enums;
    using ItemTappedEventArgs = Syncfusion.ListView.XForms.ItemTappedEventArgs;
    using SelectionChangedEventArgs = Syncfusion.XForms.Buttons.SelectionChangedEventArgs;

    public partial class QuoteViewModel : BaseViewModel
    {
        #region Private Fields

        public bool firstTimeAfterLogin;
        private bool _isDrawerOpen;
        private ImageSource _OneClickImage;
        private bool _isFilter;
        private bool _isOriantation;
        private bool _isPopupVisible;
        private string _spread;
        private string _maxWithUnit;
        private string _minWithUnit;
        private string symbolDesc;
        private string _expiryDate;
        private string _name;
        private string _symbolSearchText;
        private bool _isOneClickTradingEnabled;
        private string _switchOneClickImageSource;
        private string _enabledGroupingImageSource;
        private string _oneClickTradingAmount;
        private bool _isAdvancedModeEnabled;
        private ObservableCollection<SymbolGroupModel> _symbolGroupCollection;

        private bool _isGroupingListEnabled;

        private bool _isGroupingListExist;
        private bool _isHeaderListExist;
        private bool _isCartVisible;
        private bool _isListEmpty;
        private bool _isPageLoaded;
        /// <summary>
        /// Segment items for the one-click amount selector. ExecuteSwitchOneClickMW indexes entries
        /// 1 to 3 and entry GetSelectedIndex() + 1, so the collection needs at least four items
        /// before one-click trading is turned on.
        /// </summary>
        private ObservableCollection<SfSegmentItem> oneClickSegmentItems;
        /// <summary>
        /// Segment items behind SegSource. UpdateModeView indexes entries 1 and 2, so it needs at
        /// least three items. After ExecuteSwitchOneClickMW reassigns SegSource, this field refers
        /// to the one-click collection.
        /// </summary>
        private ObservableCollection<SfSegmentItem> segmantItems;
        /// <summary>
        /// Group id most recently passed to ExecuteGroupedQoutedSearch.
        /// </summary>
        private long SelectedGroupID;
        /// <summary>
        /// A tap opens a detail page only while this is true. The tap handler resets it before
        /// navigating, and hiding the popup resets it too, so each true value lets through at most
        /// one navigation.
        /// </summary>
        internal bool EnableClick = false;
        /// <summary>
        /// Row that FavoriteCommand toggles, since that command ignores its parameter. A default
        /// pair with a null Value skips the favourite toggle but still runs the refresh part of
        /// FavoriteAsync.
        /// </summary>
        internal KeyValuePair<long, MWSymbol> SwipedSymbol;
        private MWSymbol _mwsymbol;

        #endregion Private Fields

        #region Public Properties

        public bool IsDrawerOpen
        {
            get => _isDrawerOpen;
            set
            {
                _isDrawerOpen = value;
                this.OnPropertyChanged("IsDrawerOpen");
            }
        }

        public ImageSource OneClickImage
        {
            get => _OneClickImage;
            set
            {
                _OneClickImage = value;
               OnPropertyChanged("OneClickImage");
            }
        }

        /// <summary>
        /// Write-only: the setter raises the change notification but does not store the value.
        /// FilterColor, MaxAmount and MinAmount below behave the same way.
        /// </summary>
        public Color OriantationColor
        {
            set 
            { 
                OnPropertyChanged("OriantationColor"); 
            } 
        }

        public bool IsFilter
        {
            get => _isFilter;
            set 
            { 
                _isFilter = value;
                OnPropertyChanged("IsFilter");
            }
        }

        public Color FilterColor
        {
            set
            {
                OnPropertyChanged("FilterColor");
            }
        }

        public bool IsOriantation { set { _isOriantation = value;OnPropertyChanged("IsOriantation"); } }
        /// <summary>
        /// Hiding the popup also withdraws the pending tap permission, so a tap that arrives after
        /// the popup closes does not navigate.
        /// </summary>
        public bool IsPopupVisible
        {
            get => _isPopupVisible;
            set
            {
                if(!value)
                EnableClick = false;
                _isPopupVisible = value;
                OnPropertyChanged("IsPopupVisible");
            }
        }

        public string Spread { set { _spread = value; OnPropertyChanged("Spread"); } }

        /// <summary>
        /// Public setter, private getter: callers can supply the value, but only this class can
        /// read it. SymbolCommission follows the same pattern.
        /// </summary>
        public decimal ContractSize { set; private get; }
        public decimal SymbolCommission { set; private get; }
        public string MaxWithUnit { set { _maxWithUnit = value; OnPropertyChanged("MaxWithUnit"); } }
        public string MinWithUnit { set { _minWithUnit = value; OnPropertyChanged("MinWithUnit"); } }
        public decimal MaxAmount { set {  OnPropertyChanged("MaxAmount"); } }
        public string SymbolDesc { set { symbolDesc = value; OnPropertyChanged("SymbolDesc"); } }
        public decimal MinAmount { set {OnPropertyChanged("MinAmount"); } }
        public string ExpiryDate { set { _expiryDate = value; OnPropertyChanged("ExpiryDate"); } }
        public string Name { set { _name = value; OnPropertyChanged("Name"); } }

        public string SymbolSearchText { get => _symbolSearchText; set { _symbolSearchText = value; OnPropertyChanged("SymbolSearchText"); } }

        /// <summary>
        /// Changing the flag swaps the list templates at once through SetListView, so QuotePage
        /// must already be assigned.
        /// </summary>
        public bool IsOneClickTradingEnabled
        {
            get => _isOneClickTradingEnabled;
            set
            {
                _isOneClickTradingEnabled = value;
                OnPropertyChanged("IsOneClickTradingEnabled");
                SetListView(_isOneClickTradingEnabled, _isAdvancedModeEnabled);
            }
        }

        /// <summary>
        /// Picks one template for all four list views. AdvancedModeTemplate is used when either
        /// flag is true, and SimplifiedModeTemplate only when both are false. For example,
        /// one-click off with advanced mode on still gives the advanced template. Each list view
        /// must define both keys in its Resources, because the lookup indexes the dictionary
        /// directly and casts the result.
        /// </summary>
        private void SetListView(bool value,bool isAdvanced)
        {
            if (value || isAdvanced)
            {
                QuotePage.QuoteListSfList.ItemTemplate = (DataTemplate)QuotePage.QuoteListSfList.Resources["AdvancedModeTemplate"];
                QuotePage.FavrouteSfListView.ItemTemplate = (DataTemplate)QuotePage.FavrouteSfListView.Resources["AdvancedModeTemplate"];
                QuotePage.GroupedSfListView.ItemTemplate = (DataTemplate)QuotePage.GroupedSfListView.Resources["AdvancedModeTemplate"];
                QuotePage.FavGroupedSfListView.ItemTemplate = (DataTemplate)QuotePage.FavGroupedSfListView.Resources["AdvancedModeTemplate"];
            }
            else
            {
                QuotePage.QuoteListSfList.ItemTemplate = (DataTemplate)QuotePage.QuoteListSfList.Resources["SimplifiedModeTemplate"];
                QuotePage.FavrouteSfListView.ItemTemplate = (DataTemplate)QuotePage.FavrouteSfListView.Resources["SimplifiedModeTemplate"];
                QuotePage.GroupedSfListView.ItemTemplate = (DataTemplate)QuotePage.GroupedSfListView.Resources["SimplifiedModeTemplate"];
                QuotePage.FavGroupedSfListView.ItemTemplate = (DataTemplate)QuotePage.FavGroupedSfListView.Resources["SimplifiedModeTemplate"];
            }
        }

        public string SwitchOneClickImageSource
        {
            get => _switchOneClickImageSource;
            set { _switchOneClickImageSource = value; OnPropertyChanged("SwitchOneClickImageSource"); }
        }

        public string EnabledGroupingImageSource
        {
            get => _enabledGroupingImageSource;
            set { _enabledGroupingImageSource = value; OnPropertyChanged("EnabledGroupingImageSource"); }
        }

        public string OneClickTradingAmount
        {
            get => _oneClickTradingAmount;
            set
            {
                _oneClickTradingAmount = value; OnPropertyChanged("OneClickTradingAmount");
            }
        }

        /// <summary>
        /// Like IsOneClickTradingEnabled, this setter reapplies the templates, passing the current
        /// one-click flag alongside the new value.
        /// </summary>
        public bool IsAdvancedModeEnabled
        {
            get => _isAdvancedModeEnabled;
            set
            {
                _isAdvancedModeEnabled = value;
                OnPropertyChanged("IsAdvancedModeEnabled");
                SetListView(IsOneClickTradingEnabled, _isAdvancedModeEnabled);
            }
        }

        /// <summary>
        /// Group tree that ExecuteChangeGrouping reads to build SymbolGroups; each group may carry
        /// child entries in its categories.
        /// </summary>
        public ObservableCollection<SymbolGroupModel> SymbolGroupCollection { get => _symbolGroupCollection; set { _symbolGroupCollection = value; OnPropertyChanged("SymbolGroupCollection"); } }

        public bool IsGroupingListEnabled
        {
            get => _isGroupingListEnabled;
            set { _isGroupingListEnabled = value; OnPropertyChanged("IsGroupingListEnabled"); }
        }

        public bool IsGroupingListExist
        {
            get => _isGroupingListExist;
            set { _isGroupingListExist = value; OnPropertyChanged("IsGroupingListExist"); }
        }

        public bool IsHeaderListExist
        {
            get => _isHeaderListExist;
            set { _isHeaderListExist = value; OnPropertyChanged("IsHeaderListExist"); }
        }

        /// <summary>
        /// Created once in the constructor as an ObservableCollection and never replaced, so
        /// bindings keep the same instance. Code in this class updates rows either by assigning a
        /// new pair at the same index, which raises a replace notification, or by clearing and
        /// re-adding.
        /// </summary>
        public IList<KeyValuePair<long, MWSymbol>> Symbols { get; }

        /// <summary>
        /// Group header entries for the grouped list views. ExecuteChangeGrouping gives every entry
        /// the same key, Symbols.Count * 2, and later lookups use that key to find the header.
        /// </summary>
        public IList<KeyValuePair<long, MWSymbol>> SymbolGroups { get; }

        public bool IsCartVisible
        {
            get => _isCartVisible;
            set
            {
                _isCartVisible = value; OnPropertyChanged("IsCartVisible");
            }
        }

        public bool IsListEmpty
        {
            get => _isListEmpty;
            set
            {
                _isListEmpty = value; OnPropertyChanged("IsListEmpty");
            }
        }

        public bool IsPageLoaded
        {
            get => _isPageLoaded;
            set
            {
                _isPageLoaded = value; OnPropertyChanged("IsPageLoaded");
            }
        }

        /// <summary>
        /// Write-only: assigning it stores the collection in segmantItems and raises the
        /// notification, which is how the segment selectors get refreshed.
        /// </summary>
        public ObservableCollection<SfSegmentItem> SegSource
        {
            set
            {
                segmantItems = value; OnPropertyChanged("SegSource");
            }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Creates the two row collections, wires each bound command to its handler, then calls
        /// UpdateView before assigning CloseDrawerCommand.
        /// </summary>
        public QuoteViewModel()
        {
            Symbols = new ObservableCollection<KeyValuePair<long, MWSymbol>>();
            SymbolGroups = new ObservableCollection<KeyValuePair<long, MWSymbol>>();

            QuoteSearchCommand = new Command(ExecuteQuoteSearch);
            // Ignores the command parameter and acts on SwipedSymbol, which must be set before the
            // command fires.
            FavoriteCommand = new Command((obj) => { FavoriteAsync(SwipedSymbol);});

            QuoteSearchCommand1 = new Command(ExecuteQuoteSearch);
            OpenAlertCommand = new Command(ExecuteOpenAlert);
            FocusedCommand = new Command(Fucosed);

            // Binds to the Task-returning overload that takes ItemTappedEventArgs. The
            // parameterless overload further down is the one wrapped by OpenDetailsPageCommand.
            QuotesTapCommand = new AsyncCommand<ItemTappedEventArgs>(execute: OpenDetailsPage);

            SelectModeCommand = new Command<SelectionChangedEventArgs>(ExecuteSelectMode);
            HideSymbolCommand1 = new Command(ExecuteHideSymbol1);
            MenuCommand = new Command(ExecuteClickMenu);
            FavoriteButtonCommand = new Command((obj) => { ExecuteAddSymbolToFavorite(); });
            // Both trade buttons expect the bound item itself to be an MWSymbol; any other
            // parameter type fails the cast.
            BuyButtonCommand =  new Command((object obj)=>ExecuteBuy((MWSymbol)obj));
            SellButtonCommand = new Command((object obj) => ExecuteSell((MWSymbol)obj));
            OpenCartCommand = new Command(ExecuteOpenCart);
            SwitchOneClickMWCommand = new Command(ExecuteSwitchOneClickMW);
            OpenSymbolTradeCommand1 = new Command(ExecuteOpenSymbolTrade1);
            OpenSymbolTradeCommand = new Command((obj) => ExecuteOpenSymbolTrade());
            CustomizeSymbolsCommand = new Command((obj) => CustomizeMW());
            // Unlike the buttons above, this command expects a pair of key and MWSymbol as its
            // parameter and passes on only the value.
            AddSymbolToFavoriteCommand1 = new Command((obj) => ExecuteAddSymbolToFavorite(((KeyValuePair<long, MWSymbol>)obj).Value));
            OpenSymbolChartCommand1 = new Command(ExecuteOpenSymbolChart1);
            OpenSymbolChartCommand = new Command(ExecuteOpenSymbolChart);
            // Routes to ExecuteSell with the pair's value, so this trade command always starts a
            // sell order.
            OpenSymbolTradeCommand2 = new Command<KeyValuePair<long, MWSymbol>>((KeyValuePair<long, MWSymbol> symbol) => { ExecuteSell(symbol.Value); });
            // Marks one row hidden, while HideSymbolCommand1 unhides every hidden row.
            HideSymbolCommand = new Command<KeyValuePair<long, MWSymbol>>((KeyValuePair<long, MWSymbol> symbol) => { ExecuteHideSymbol(symbol.Value); });
            ChangeGroupingCommand = new Command(ExecuteChangeGrouping);
            OpenDetailsPageCommand = new Command(OpenDetailsPage);
            UpdateView();
            CloseDrawerCommand = new Command(CloseDrawerAsync);
        }

        #endregion Constructor

        #region Public Method

        /// <summary>
        /// Runs synchronously: closes the drawer and turns swiping back on for all four list views
        /// on QuotePage.
        /// </summary>
        public void CloseDrawerAsync()
        {
            IsDrawerOpen = false;
            QuotePage.QuoteListSfList.AllowSwiping = true;
            QuotePage.FavrouteSfListView.AllowSwiping = true;
            QuotePage.GroupedSfListView.AllowSwiping = true;
            QuotePage.FavGroupedSfListView.AllowSwiping = true;
        }

        public void OpenMenuAsync()
        {
            IsDrawerOpen = true;
        }

        /// <summary>
        /// Refreshes the screen from QuoteSearchDC, and does nothing unless the view model is
        /// active and its model is loaded. Quotes are first filtered into symbolTemp by group
        /// membership. If the list is flagged empty, this call only clears that flag when something
        /// qualifies, and the merge waits for the next call. Otherwise the filtered quotes and the
        /// groups are saved to Settings and merged into Symbols and SymbolGroups on the main
        /// thread.
        /// </summary>
        public override void OnCallBack()
        {
            if (!_isViewModelActive)
                return;
            if (_isModelLoaded)
            {
                var context = QuoteSearchDC.Instance;
                // Works on ToList copies of the context's quote and group lists, so this pass
                // reads a fixed set of rows.
                List<KeyValuePair<long, MWSymbol>> quoteListTemp = context.QuoteList.ToList();
                List<KeyValuePair<long, MWSymbol>> symbolTemp = new List<KeyValuePair<long, MWSymbol>>();
                var groupIdString = ConstantCodes.GroupID.ToString();
                // One list of row indexes per position in a symbol's groups: slot n collects the
                // rows whose n-th group matched. Only the first three slots are checked
                // afterwards.
                var symbolInGroupId = new List<List<int>>
                            {
                                new List<int>(), new List<int>(), new List<int>(),
                                new List<int>(), new List<int>(), new List<int>()
                            };
                // True when any group of the current row matched. It is reset at the end of each
                // row so it does not carry into the next one.
                var isSymbolInGroup = false;
                for (int i = 0; i < quoteListTemp.Count; i++)
                {
                    if (quoteListTemp[i].Value != null)
                    {
                        if (quoteListTemp[i].Value.groups != null)
                        {
                            for (int index = 0; index < quoteListTemp[i].Value.groups.Count; index++)
                            {
                                // A group matches when it equals this literal or when it occurs
                                // anywhere within the text of ConstantCodes.GroupID. A group that
                                // meets both tests adds the row to the same slot twice, which the
                                // Contains checks below tolerate.
                                if (quoteListTemp[i].Value.groups[index] == "381")
                                {
                                    symbolInGroupId[index].Add(i);
                                    isSymbolInGroup = true;
                                }

                                if (groupIdString.Contains(quoteListTemp[i].Value.groups[index]))
                                {
                                    symbolInGroupId[index].Add(i);
                                    isSymbolInGroup = true;
                                }
                            }

                            // A row whose matches fall in two of the first three group positions
                            // is dropped. For example, groups ["381", "381"] put row i in slots 0
                            // and 1, so the row is skipped. Groups ["381", x], with x not
                            // matching, put it only in slot 0, so it is kept while grouping is
                            // enabled.
                            if (symbolInGroupId[0].Contains(i) && symbolInGroupId[1].Contains(i))
                            {
                            }
                            else
                            {
                                if (symbolInGroupId[0].Contains(i) && symbolInGroupId[2].Contains(i))
                                {
                                }
                                else
                                {
                                    if (symbolInGroupId[2].Contains(i) && symbolInGroupId[1].Contains(i))
                                    {
                                    }
                                    else
                                    {
                                        // Remaining rows with any match are kept only while the
                                        // grouping list is enabled; rows with no match are always
                                        // kept.
                                        if (isSymbolInGroup)
                                        {
                                            if (IsGroupingListEnabled)
                                                symbolTemp.Add(quoteListTemp[i]);
                                        }
                                        else
                                        {
                                            symbolTemp.Add(quoteListTemp[i]);
                                        }
                                    }
                                }
                            }
                             
                        }
                        else
                        {
                            // A row whose groups list is null is always kept.
                            symbolTemp.Add(quoteListTemp[i]);
                        }
                        isSymbolInGroup = false;
                    }
                }
                List<SymbolGroupModel> groupTemp = context.QuoteGroups.ToList();
                // While the list is flagged empty, a non-empty filter result only clears the flag;
                // nothing is saved or merged until the following call.
                if(IsListEmpty)
                {
                    if (symbolTemp.Count > 0)
                        IsListEmpty = false;
                }
                else
                {
                    // Saves the filtered rows as JSON in Settings, then queues them so the
                    // main-thread merge below takes them in order.
                    Settings.Quotes = Helpers.JsonHelpers.ToString(symbolTemp);
                    Queue<MWSymbol> queue = new Queue<MWSymbol>();
                    for (var i = 0; i < symbolTemp.Count; i++)
                        queue.Enqueue(symbolTemp[i].Value);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // A queued quote whose Symbol matches an existing row updates that row; a
                        // quote with no match is appended as a new row.
                        while (queue.Count > 0)
                        {
                            if (symbolTemp.Count > 0)
                            if (Symbols.Where(x => x.Value.Symbol == queue.Peek().Symbol).ToList().Count > 0)
                            {
                                var index = Symbols.IndexOf(Symbols.Where(x => x.Value.Symbol == queue.Peek().Symbol).FirstOrDefault());
                                if (Symbols[index].Value != null)
                                {
                                    // Only Last, MarketState and the over-bought and over-sold
                                    // flags are copied onto the existing MWSymbol; its other
                                    // fields keep their values. Reassigning the pair at the same
                                    // index raises a replace notification, so the row redraws.
                                    var item = Symbols[index];
                                    var tempItem = queue.Peek();
                                    item.Value.Last = tempItem.Last;
                                    item.Value.MarketState = tempItem.MarketState;
                                    item.Value.IsOverBought = queue.Peek().IsOverBought;
                                    item.Value.IsOverSold = tempItem.IsOverSold;
                                    queue.Dequeue();
                                    if (index >= 0)
                            {
                                        Symbols[index] = new KeyValuePair<long, MWSymbol>(Symbols[index].Key, item.Value);
                                    }
                                }
                            }
                            else
                            {
                                // A quote with no matching row is appended with a key one greater
                                // than the last row's key. For example, if the last key is 41, the
                                // new row gets key 42. An empty Symbols starts at key 0.
                                Symbols.Add(new KeyValuePair<long, MWSymbol>(Symbols.Count > 0 ? Symbols.Last().Key + 1 : 0, queue.Peek()));
                                if (queue.Count != 0)
                                    queue.Dequeue();
                            }
                        }

                        // Group metadata is saved to Settings as JSON on the main thread, right
                        // before it is merged.
                        Settings.QuotesSymbolGroup = Helpers.JsonHelpers.ToString(groupTemp);
                        // Group metadata is merged by id. Entry i of groupTemp updates the
                        // SymbolGroups entry with the same id; groups not listed are skipped.
                        for (int i = 0; i < groupTemp.Count; i++)
                        {
                            var groupIndex = SymbolGroups.IndexOf(SymbolGroups.FirstOrDefault(x => x.Value != null && x.Value.id == groupTemp[i].id));
                            if (groupIndex < 0)
                                continue;
                            if (SymbolGroups[groupIndex].Value != null)
                            {
                                var item1 = SymbolGroups[groupIndex];
                                var tempItem1 = groupTemp[i];
                                item1.Value.name = tempItem1.name;
                                item1.Value.desc = tempItem1.desc;
                                item1.Value.count = tempItem1.count;
                                item1.Value.hasChild = tempItem1.hasChild;
                                item1.Value.revision = tempItem1.revision;
                                item1.Value.state = tempItem1.state;
                                item1.Value.category_id = tempItem1.category_id;
                                SymbolGroups[groupIndex] = new KeyValuePair<long, MWSymbol>(SymbolGroups[groupIndex].Key, item1.Value);
                            }
                            else
                            {
                                SymbolGroups.Add(new KeyValuePair<long, MWSymbol>(Symbols.Last().Key + 1, null));
                            }
                        }

                        // Both collections are announced once after the whole batch, in addition
                        // to the per-row replace notifications.
                        OnPropertyChanged("SymbolGroups");
                        OnPropertyChanged("Symbols");

                    });
                }
            }

            return;
        }

        /// <summary>
        /// Page whose list views this view model drives directly. It must be assigned before the
        /// template, swipe or favourite code runs.
        /// </summary>
        public QuoteView QuotePage { get; internal set; }
        public Command QuoteSearchCommand { get; }
        public Command FocusedCommand { get; }

        public Command QuoteSearchCommand1 { get; }

        public IAsyncCommand<ItemTappedEventArgs> QuotesTapCommand { get; }

        public Command FavoriteCommand { get; }

        public Command MenuCommand { get; }
        public Command FavoriteButtonCommand { get; }
        public Command BuyButtonCommand { get; }
        public Command SellButtonCommand { get; }
        public Command CustomizeSymbolsCommand { get; }
        public Command OpenSymbolTradeCommand { get; }
        public Command OpenSymbolTradeCommand1 { get; }
        public Command AddSymbolToFavoriteCommand { get; }
        public Command AddSymbolToFavoriteCommand1 { get; }
        public Command OpenSymbolChartCommand { get; }
        public Command OpenSymbolChartCommand1 { get; }
        public Command OpenSymbolTradeCommand2 { get; }
        public Command HideSymbolCommand { get; }
        public Command HideSymbolCommand1 { get; }
        public Command SelectModeCommand { get; }
        public Command OpenAlertCommand { get; }
        public Command OpenCartCommand { get; }
        public Command SwitchOneClickMWCommand { get; }
        public Command ChangeGroupingCommand { get; }
        public Command OpenDetailsPageCommand { get; }

        public Command CloseDrawerCommand { get; }

        #endregion Public Command
               
        #region Methods

        /// <summary>
        /// Opens details for the row whose Name exactly equals SymbolSearchText. If no row matches,
        /// the default pair has a null Value and nothing happens. Otherwise the call goes through
        /// QuotesTapCommand, so it still needs EnableClick to be true.
        /// </summary>
        public async void OpenDetailsPage()
        {
                var obj = Symbols.FirstOrDefault(x => x.Value != null && x.Value.Name == SymbolSearchText);
            if (obj.Value == null)
                return;
                await QuotesTapCommand.ExecuteAsync(new ItemTappedEventArgs(this, obj));
        }

        /// <summary>
        /// Tap handler for the list rows. EnableClick is cleared before navigation starts, so a
        /// second tap while the page opens does nothing.
        /// </summary>
        private async Task OpenDetailsPage(ItemTappedEventArgs param)
        {
            try
            {
                if(EnableClick)
                {
                    EnableClick = false;
                    var symbol = (KeyValuePair<long, MWSymbol>)param.ItemData;
                    // Copying the tapped name into the search text lets the commands that find
                    // their row by SymbolSearchText, such as cart, chart and favourite, act on
                    // this symbol. This step is skipped while one-click trading is on.
                    if (symbol.Value != null && !IsOneClickTradingEnabled)
                        SymbolSearchText = symbol.Value.Name;
                    if (symbol.Value != null)
                        await App.Instance.NavigateToDetailView(symbol, IsOneClickTradingEnabled);
                }
                
            }
            catch(Exception e)
            {
                // On failure, clears the busy flag, the FCMnavigation setting and any loading
                // dialog before showing the error, so the screen is not left blocked.
                if (IsBusy)
                    IsBusy = false;
                Settings.FCMnavigation = false;
                UserDialogs.Instance.HideLoading();
                await ErrorDetailsDisplay(e);

            }
        }

        /// <summary>
        /// Opens the add-trade page for the row whose Name equals SymbolSearchText. If no row
        /// matches, the page receives the default pair's null value.
        /// </summary>
        private async void ExecuteOpenCart()
        {
            var obj = Symbols.Where(x => x.Value != null && x.Value.Name == SymbolSearchText).FirstOrDefault();
            await App.NavigatePage.PushAsync(new Views.AddTradesPage.AddTradePage(obj.Value));
        }

        /// <summary>
        /// Rebuilds SymbolGroups for the chosen grouping. The parameter is a string: "All",
        /// "Favourites", or the name of a group in SymbolGroupCollection. Every entry added gets
        /// the key Symbols.Count * 2. For example, with 20 rows each entry gets 40, and the later
        /// lookup by that key finds the entries only while Symbols still holds 20 rows.
        /// </summary>
        private async void ExecuteChangeGrouping(object obj)
        {
            var item = (string)obj;
            SymbolGroups.Clear();
            // Pseudo-group for favourites. It has id 0 and a count equal to the current number of
            // favourite symbols.
            var temp = new SymbolGroupModel();
            temp.id = 0;
            temp.name = "Favourites";
            temp.desc = "Favourites";
            temp.revision = "";
            temp.categories = null;
            temp.count = FavSymbolDC.Instance.FavSymbols.Count;
            // The current group tree is saved to Settings before SymbolGroups is rebuilt.
            Settings.QuotesSymbolGroup = Helpers.JsonHelpers.ToString(SymbolGroupCollection.ToList().ToObservableCollection());
            if (item != "All")
            {
                if (item == "Favourites")
                {
                    ContextActionsMayVary = true;
                    SymbolGroups.Add(new KeyValuePair<long, MWSymbol>(Symbols.Count * 2,temp));
                    IsHeaderListExist = false;
                }
                else
                {
                    IsHeaderListExist = true;
                    // For a named group, the first group with that name is added, followed by its
                    // child categories. A null categories list is treated as empty.
                    var groupsItems1 = SymbolGroupCollection.Where(x => x.name == item).FirstOrDefault();
                    SymbolGroups.Add(new KeyValuePair<long, MWSymbol>(Symbols.Count * 2, groupsItems1));
                    foreach (var child in groupsItems1.categories?? new ObservableCollection<SymbolGroupModel>()) 
                    {
                        SymbolGroups.Add(new KeyValuePair<long, MWSymbol>(Symbols.Count * 2, child));
                    }
                }
            }
            else
            {
                ContextActionsMayVary = true;
                var groupsItems = SymbolGroupCollection;
                SymbolGroups.Add(new KeyValuePair<long, MWSymbol>(Symbols.Count * 2, temp));
                foreach (var group in groupsItems)
                {
                    SymbolGroups.Add(new KeyValuePair<long, MWSymbol>(Symbols.Count * 2, group));
                }
                IsHeaderListExist = false;
            }
            // Setting both flags to false and then to true makes bound views see a change even
            // when they were already true, so the grouped lists rebuild.
            IsGroupingListEnabled = false;
            IsGroupingListExist = false;
            IsGroupingListEnabled = true;
            IsGroupingListExist = true;

            // The final step depends on the choice. "Favourites" clears the favourites grouped
            // selection, and "All" reapplies the selected item. A named group clears the grouped
            // selection and filters by the category_id of the first entry with the shared key.
            if(item == "Favourites")
            {
                QuoteSearchDC.Instance.FavGroupedSfListView.SelectedItems.Clear();
            }
            else
            if(item == "All")
            {
                SelectedItem = item;
                OnSelectedItemChanged(SelectedItem);
            }
            else
            {
                QuoteSearchDC.Instance.GroupedSfListView.SelectedItems.Clear();
                ExecuteGroupedQoutedSearch(SymbolGroups.Where(x => x.Key == Symbols.Count*2).Select(x => x.Value.category_id).FirstOrDefault());
            }

        }

        private void AddGroupingBarInView()
        {
        }

        /// <summary>
        /// Toggles one-click trading. When turned on, it loads the saved amount and reselects the
        /// amount segment. When turned off, it checks out any open cart, shows "-- --" and clears
        /// the stored amount to the default, 1.
        /// </summary>
        private async void ExecuteSwitchOneClickMW(object obj)
        {
            try
            {
                IsOneClickTradingEnabled = !IsOneClickTradingEnabled;
                if (IsOneClickTradingEnabled)
                {
                    // The shown amount is formatted by PriceCalculate, while Common keeps the raw
                    // saved amount with " $" appended.
                    OneClickTradingAmount = Common.Instance.PriceCalculate(Settings.OneClickTradingAmount);
                    Common.Instance.OneClickTradingAmount = Settings.OneClickTradingAmount + " $";

                    // Clears segments 1 to 3, then selects GetSelectedIndex() + 1; for example, an
                    // index of 0 selects segment 1. Each assignment to SegSource raises a
                    // notification and also makes segmantItems refer to this collection.
                    int segIndex = 1;
                    while (segIndex < 4)
                    {
                        var builder1 = oneClickSegmentItems;
                        builder1[segIndex].IsSelected = false;
                        SegSource = builder1;
                        segIndex++;
                    }
                    var builder = oneClickSegmentItems;
                    builder[Common.Instance.GetSelectedIndex() + 1].IsSelected = true;
                    SegSource = builder;

                }
                else
                {

                    // An open cart is checked out, and the checkout is awaited before the
                    // one-click settings are reset.
                    if (IsCartVisible)
                    {
                        await WebRestClient.CheckoutCart(Settings.CartID);
                    }
                    Settings.IsOneClickTradingCreate = "0";
                    OneClickTradingAmount = "-- --";
                    // Resets the saved amount to "1", which the trade handlers later parse as the
                    // one-click volume.
                    Settings.OneClickTradingAmount = "1";
                }
                // The icons are refreshed on both paths; an exception skips this step and shows
                // the error instead.
                UpdateMWView();
            }
            catch (Exception e)
            {
                await ErrorDetailsDisplay(e);
            }
        }

        /// <summary>
        /// Starts from the default icon names and overrides them. The one-click icon follows the
        /// view model property, while the grouping icon follows Settings.IsGroupingListEnabled.
        /// </summary>
        private void UpdateMWView()
        {
            SwitchOneClickImageSource = "mono_c_svg.png";
            EnabledGroupingImageSource = "group_svg.png";
            if (IsOneClickTradingEnabled)
            {
                SwitchOneClickImageSource = "mono_d_svg.png";
            }
            if (Settings.IsGroupingListEnabled)
            {
                EnabledGroupingImageSource = "group_d_svg.png";
            }

        }

        private async void ExecuteOpenAlert()
        {
            try
            {
                await App.NavigatePage.PushAsync(new Views.AlertsPage());
            }
            catch (Exception e)
            {
                // Navigation errors here are only written to the console.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Settings stores advanced mode as selectedIndex == 1, while the view model flag is
        /// flipped rather than set from the index. The segment to highlight is the index plus one;
        /// for example, index 1 highlights segment 2.
        /// </summary>
        private async void ExecuteSelectMode(SelectionChangedEventArgs obj)
        {
            try
            {
                var selectedIndex = obj.Index;
                Settings.IsAdvanceTradingMode = selectedIndex == 1; 

                IsAdvancedModeEnabled = !IsAdvancedModeEnabled;
                UpdateModeView(selectedIndex + 1);
            }
            catch (Exception e)
            {
                await ErrorDetailsDisplay(e);
            }
        }

        /// <summary>
        /// On the main thread, clears segments 1 and 2 of segmantItems and selects the given one,
        /// so selectedIndex must be 1 or 2.
        /// </summary>
        private void UpdateModeView(int selectedIndex)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                int segIndex = 1;
                while (segIndex < 3)
                {
                    var builder1 = segmantItems;
                    builder1[segIndex].IsSelected = false;
                    SegSource = builder1;
                    segIndex++;

                }
                var builder = segmantItems;
                builder[selectedIndex].IsSelected = true;
                SegSource = builder;
            });
        }

        /// <summary>
        /// Only sets the flag on the object. Unlike the pair-based overload below, it neither saves
        /// to the database nor raises a list notification.
        /// </summary>
        private void ExecuteHideSymbol(MWSymbol symbol)
        {
            try
            {
                symbol.IsHide = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Unhides every hidden row. Each one is reassigned at its index to raise a replace
        /// notification and saved through DataBaseRepository.
        /// </summary>
        private void ExecuteHideSymbol1(object obj)
        {
            try
            {
                for (int i = 0; i < Symbols.Count; i++)
                {
                    if (Symbols[i].Value.IsHide == true)
                    {
                        var temp1 = Symbols[i];
                        temp1.Value.IsHide = false;
                        Symbols[i] = temp1;
                        Console.WriteLine(Symbols[i].Value.IsHide);
                        DataBaseRepository.Instance.SaveMWSymbol(temp1.Value);
                    }
                }
                OnPropertyChanged("Symbols");
                // When favourites exist, FavoriteAsync runs with a new empty MWSymbol. That call
                // resets the favourites list view's template and starts its row refresh.
                if(FavSymbolDC.Instance.FavSymbols.Count > 0)
                    FavoriteAsync(new KeyValuePair<long, MWSymbol>(0, new MWSymbol()));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Hides every row whose value is the same MWSymbol instance, compared by reference. Each
        /// such row is saved and reassigned so the list redraws.
        /// </summary>
        private void ExecuteHideSymbol(object obj)
        {
            try
            {
                var symbol = (KeyValuePair <long, MWSymbol>)obj;
                for (int i = 0; i < Symbols.Count; i++)
                {
                    if (Symbols[i].Value == symbol.Value)
                    {
                        var temp1 = Symbols[i];
                        temp1.Value.IsHide = true;
                        Symbols[i] = temp1;
                        Console.WriteLine(Symbols[i].Value.IsHide);
                        DataBaseRepository.Instance.SaveMWSymbol(temp1.Value);
                    }
                }
                OnPropertyChanged("Symbols");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Opens the chart for the given row. Cached candles are cleared and new ones are fetched
        /// and awaited. The chart page is pushed on the main thread only when a candle model exists
        /// and its error code is not the custom-exception code. Otherwise an error named after the
        /// response's currency value is shown. IsPageLoaded is cleared on both paths.
        /// </summary>
        private async void ExecuteOpenSymbolChart(object obj)
        {
            try
            {
                var tempItem = (KeyValuePair<long, MWSymbol>)obj;
                Common.Instance.Candles = null;
                await Common.Instance.GetCandleAsync(tempItem.Value.Symbol);
                if (Common.Instance.candleModel != null && Common.Instance.candleModel.ErrorResponse?.ErrorCode != ErrorCode._customExceptionErrorCode)
                {

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await App.NavigatePage.PushAsync(new WebChartPage(Common.Instance.candleModel.Data));
                        IsPageLoaded = false;
                    });

                }
                else
                {
                    await Common.Instance.ShowError(Enum.GetName(typeof(Currency), Common.Instance.candleModel.ErrorResponse.currency));
                    IsPageLoaded = false;
                }
            }
            catch(Exception e)
            {
                await ErrorDetailsDisplay(e);
            }
        }

        /// <summary>
        /// Same chart flow without a try block. The error branch shows a message only when a candle
        /// model exists, and it clears IsPageLoaded either way.
        /// </summary>
        private async void ExecuteOpenSymbolChart1(object obj)
        {
            var tempItem = (KeyValuePair<long, MWSymbol>)obj;
            Common.Instance.Candles = null;
            await Common.Instance.GetCandleAsync(tempItem.Value.Symbol);
            if (Common.Instance.candleModel != null && Common.Instance.candleModel.ErrorResponse?.ErrorCode != ErrorCode._customExceptionErrorCode)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.NavigatePage.PushAsync(new WebChartPage(Common.Instance.candleModel.Data));
                    IsPageLoaded = false;
                });

            }
            else
            {
                if (Common.Instance.candleModel != null)
                await Common.Instance.ShowError(Enum.GetName(typeof(Currency), Common.Instance.candleModel.ErrorResponse.currency));
                IsPageLoaded = false;
            }
        }
        /// <summary>
        /// FavoriteAsync runs before AddFavSymbol, so its favourite check sees the state before
        /// this add. The symbol is then saved to the database and Symbols is announced.
        /// </summary>
        private void ExecuteAddSymbolToFavorite(MWSymbol symbol)
        {
            if (symbol == null)
                return;
            FavoriteAsync(new KeyValuePair<long, MWSymbol>(0,symbol));
            FavSymbolDC.Instance.AddFavSymbol(symbol);
            UpdateSymbolDB(symbol);
            OnPropertyChanged("Symbols");
        }

        /// <summary>
        /// Same sequence as the overload above, for the row whose Name equals SymbolSearchText;
        /// errors are only logged.
        /// </summary>
        private void ExecuteAddSymbolToFavorite()
        {
            try
            {
                var symbol = Symbols.Where(x => x.Value.Name == SymbolSearchText).FirstOrDefault().Value;
                if (symbol != null)
                {
                    FavoriteAsync(new KeyValuePair<long, MWSymbol>(0,symbol));
                    FavSymbolDC.Instance.AddFavSymbol(symbol);
                    UpdateSymbolDB(symbol);
                    OnPropertyChanged("Symbols");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private void UpdateSymbolDB(MWSymbol symbol)
        {
            DataBaseRepository.Instance.SaveMWSymbol(symbol);
        }

        /// <summary>
        /// Follows the chart flow of ExecuteOpenSymbolChart for the given row, and also clears
        /// IsPageLoaded when an exception is caught.
        /// </summary>
        private async void ExecuteOpenSymbolTrade1(object obj)
        {
            try
            {
                var tempItem = (KeyValuePair<long, MWSymbol>)obj;
                Common.Instance.Candles = null;
                await Common.Instance.GetCandleAsync(tempItem.Value.Symbol);
                if (Common.Instance.candleModel != null && Common.Instance.candleModel.ErrorResponse?.ErrorCode != ErrorCode._customExceptionErrorCode)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await App.NavigatePage.PushAsync(new WebChartPage(Common.Instance.candleModel.Data));
                        IsPageLoaded = false;
                    });

                }
                else
                {
                    await Common.Instance.ShowError(Enum.GetName(typeof(Currency), Common.Instance.candleModel.ErrorResponse.currency));
                    IsPageLoaded = false;
                }
            }
            catch (Exception e)
            {
                IsPageLoaded = false;
               await ErrorDetailsDisplay(e);
           }

        }
        /// <summary>
        /// Same chart flow, for the row whose Name equals SymbolSearchText.
        /// </summary>
        private async void ExecuteOpenSymbolTrade()
        {    try
            {
                var symbol = Symbols.Where(x => x.Value.Name == SymbolSearchText).FirstOrDefault();
                Common.Instance.Candles = null;
                await Common.Instance.GetCandleAsync(symbol.Value.Symbol);
                if (Common.Instance.candleModel != null && Common.Instance.candleModel.ErrorResponse?.ErrorCode != ErrorCode._customExceptionErrorCode)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await App.NavigatePage.PushAsync(new WebChartPage(Common.Instance.candleModel.Data));
                    IsPageLoaded = false;
                    });

                }
                else
                {
                    await Common.Instance.ShowError(Enum.GetName(typeof(Currency), Common.Instance.candleModel.ErrorResponse.currency));
                    IsPageLoaded = false;
                }
                }catch(Exception e)
            {
                IsPageLoaded = false;
                await ErrorDetailsDisplay(e);
            }

        }

        /// <summary>
        /// Sell entry point. A logged-out user is sent to the login page instead. Otherwise a
        /// confirmation modal is built whose confirm button either places a one-click position or
        /// opens the trade page.
        /// </summary>
        public async void ExecuteSell(MWSymbol symbol)
        {
            if (!Settings.IsLoggedIn)
            {
                await App.NavigateToLoginPage();
                return;
            }
            var builder = GetModalBuilder().
                            SetMessageText(string.Format("You are placing a {0} order", "SELL")).
                            AddButon("Review & Confirm", (x, y) =>
                            {
                                // The confirm action is posted to the main thread, so the modal
                                // callback returns before the order is processed.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    if (IsOneClickTradingEnabled)
                                    {

                                        // The one-click volume comes from the saved amount text.
                                        var price = symbol.Sell;
                                        // The position takes the sell price unchanged. It has no
                                        // stop loss, a take profit at twice the price, and the
                                        // current price as cmp; for example, a Sell of 1.25 gives
                                        // tp 2.5.
                                        var position = new OpenPosition()
                                        {
                                            volume = double.Parse(Settings.OneClickTradingAmount),
                                            symbol = symbol.Symbol,
                                            sl = 0.0,
                                            tp = price * 2,
                                            open = 1,
                                            gain = 0.0,
                                            dealerRight = 0.0,
                                            cmp = price,
                                            margin = 0.0
                                        };
                                       
                                        var confirmPositionRequest = CreateConfirmPositionRequest(symbol);

                                        // The position is handed to ProcessOneClickTradingPosition
                                        // with the SELL dealing type.
                                        await ProcessOneClickTradingPosition(position, DealingType.SELL);


                                    }
                                    else
                                    {

                                        // Without one-click trading, the trade page is opened
                                        // through the navigation service with this view model and
                                        // the symbol.
                                        var res = await App.NavigationService.NavigateToAsync<Views.AddTradesPage.AddTradesViewModel>(this, symbol, NavigationType.Push);
                                    }
                                });
                            }).AddButon("Cancel", (x, y) =>
                            {
                            });
            // The modal gets a title only when the OneClickTrading setting holds the text "true".
            if (Settings.OneClickTrading == "true")
            {
                builder.SetTitle("SELL");
            }
            // App.IsModalPresent keeps a second modal from opening while one is shown. It is set
            // before the await and cleared once the result arrives.
            if (!App.IsModalPresent)
            {
                App.IsModalPresent = true;

                var res = await builder.PresentForResultAsync();
                App.IsModalPresent = false;
            }
        }

        /// <summary>
        /// Buy entry point. It mirrors ExecuteSell, but prices the buy at the ask.
        /// </summary>
        public async void ExecuteBuy(MWSymbol symbol)
        {
            if (!Settings.IsLoggedIn)
            {
                await App.NavigateToLoginPage();
                return;
            }
            var builder = GetModalBuilder().
                            SetMessageText(string.Format("You are placing a {0} order", "BUY")).
                            AddButon("Review & Confirm", (x, y) =>
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    if (IsOneClickTradingEnabled)
                                    {

                                        // The ask is divided by OpenPosition.GetDivider before
                                        // use. For example, an Ask of 15000 with a divider of 100
                                        // gives a price of 150 and a take profit of 300.
                                        var price = (double)symbol.Ask / OpenPosition.GetDivider(symbol);
                                        var position = new OpenPosition()
                                        {
                                            volume = double.Parse(Settings.OneClickTradingAmount),
                                            symbol = symbol.Symbol,
                                            sl = 0.0,
                                            tp = price * 2,
                                            open = 1,
                                            gain = 0.0,
                                            dealerRight = 0.0,
                                            cmp = price,
                                            margin = 0.0
                                        };
                                        var confirmPositionRequest = CreateConfirmPositionRequest(symbol);


                                        await ProcessOneClickTradingPosition(position, DealingType.BUY);
                                      
                                    }
                                    else
                                    {

                                        var res = await App.NavigationService.NavigateToAsync<Views.AddTradesPage.AddTradesViewModel>(this, symbol, NavigationType.Push);
                                    }
                                });
                            }).AddButon("Cancel", (x, y) =>
                            {
                            });
            if (Settings.OneClickTrading == "true")
            {
                builder.SetTitle("BUY");
            }
            if (!App.IsModalPresent)
            {
                App.IsModalPresent = true;
                var res = await builder.PresentForResultAsync();
                App.IsModalPresent = false;
            }
        }

        /// <summary>
        /// Records the chosen group id, writes it into the header entry keyed Symbols.Count * 2,
        /// and replaces that entry so it redraws. IsListEmpty then reports whether any row lists
        /// the id's text among its groups; for example, groupId 7 looks for "7". Any exception is
        /// swallowed.
        /// </summary>
        public void ExecuteGroupedQoutedSearch(long groupId)
        {
            try
            {
                var temp = SymbolGroups.Where(c => c.Key == Symbols.Count * 2).FirstOrDefault();
                SelectedGroupID = groupId;
                var temp1 = temp.Value;
                // The id is cast to int for the header's id field.
                temp1.id = (int)groupId;
                temp = new KeyValuePair<long, MWSymbol>(temp.Key, temp1);
                var index = SymbolGroups.IndexOf(SymbolGroups.Where(c => c.Key == Symbols.Count * 2).FirstOrDefault());
                if (index < 0)
                    return;
                SymbolGroups[index] = temp;
                var tempItem = Symbols.Where(s => s.Value != null && s.Value.groups != null && s.Value.groups.Contains(groupId.ToString())).ToList();
                if (tempItem.Count > 0)
                {
                    IsListEmpty = false;
                }
                else
                {
                    IsListEmpty = true;
                }
            }catch(Exception e)
            {

            }
        }

        /// <summary>
        /// Only sets IsListEmpty, which is true when no row's Symbol is among the favourite
        /// symbols. Symbols itself is not filtered.
        /// </summary>
        public void ExecuteFavQuotesSearch()
        {
            try
            {
                var favsymbolIds = new HashSet<string>(from g in FavSymbolDC.Instance.FavSymbols select g.Symbol);
                var list = Symbols.Where(s => s.Value != null && favsymbolIds.Contains(s.Value.Symbol)).ToList();
                if (list.Count == 0)
                {
                    IsListEmpty = true;
                }
                else
                {
                    IsListEmpty = false;
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Opens the customize page with this view model; errors are ignored.
        /// </summary>
        private async void CustomizeMW()
        {
            try
            {
                await App.NavigatePage.PushAsync(new Views.CustomizeMWPage(this));
                
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Resets the swipe offset of the full and favourites lists and sets InfoP.QuoteSearchIndex
        /// to 0.
        /// </summary>
        public void Fucosed()
        {
            QuotePage.QuoteListSfList.SwipeOffset = 0;
            QuotePage.FavrouteSfListView.SwipeOffset = 0;
            InfoP.QuoteSearchIndex = 0;
        }

        /// <summary>
        /// Filters Symbols by name. SortFullList only queues its work onto the main thread. Search
        /// text shorter than three characters stops here. Otherwise the rows whose upper-cased Name
        /// contains the upper-cased text replace the collection's contents, so "abc" also matches
        /// "xABCy". A later OnCallBack merge appends quotes whose symbol has no row. Errors,
        /// including a null search text, are swallowed.
        /// </summary>
        public void ExecuteQuoteSearch()
        {
            try
            {
                SortFullList();
                if (SymbolSearchText.Length < 3)
                {
                    return;
                }
                Console.WriteLine($"*****  ***** ");

                var obs = Symbols.Where(s => s.Value != null && s.Value.Name != null && (s.Value.Name.ToUpper()).Contains(SymbolSearchText.ToUpper())).ToObservableCollection();
                if (obs.Count == 0)
                {
                    IsListEmpty = true;
                }
                else
                {
                    IsListEmpty = false;
                }

                Symbols.Clear();
                foreach (var item in obs)
                {
                    Symbols.Add(item);
                }

                OnPropertyChanged("Symbols");
            }
            catch(Exception e)
            {

            }

        }

        public void SortFavGroupList()
        {
        }

        /// <summary>
        /// Posts a sort to the main thread. Because &amp;&amp; binds tighter than ||, a row is kept
        /// when any of three tests holds: it is not a favourite and its Symbol contains the text;
        /// its Name contains the text; or the text is empty and it is not a favourite. So
        /// favourites stay in only through a name match. These Contains tests are case-sensitive.
        /// </summary>
        public void SortFullList()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var favsymbolIds = new HashSet<string>(from g in FavSymbolDC.Instance.FavSymbols select g.Symbol);
                var obs = Symbols.Where(s => s.Value != null && !favsymbolIds.Contains(s.Value.Symbol) && s.Value.Symbol.Contains(SymbolSearchText) || 
                s.Value.Name.Contains(SymbolSearchText) || SymbolSearchText == "" && !favsymbolIds.Contains(s.Value.Symbol)).ToObservableCollection();
                // OrderBy on a bool puts false before true and keeps the previous order within
                // each, so rows whose upper-cased Name does not start with the text come first and
                // the ones that do come after.
                obs = obs.OrderBy(o=>o.Value.Name.ToUpper().StartsWith(SymbolSearchText.ToUpper())).ToObservableCollection();
                Symbols.Clear();
                foreach (var item in obs)
                {
                    Symbols.Add(item);
                }
                OnPropertyChanged("Symbols");
            });
        }

        /// <summary>
        /// Same filter and ordering as SortFullList, without excluding favourites.
        /// </summary>
        public void SortGroupedList()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var obs = Symbols.Where(s => s.Value != null && s.Value.Symbol.Contains(SymbolSearchText) || s.Value.Name.Contains(SymbolSearchText) || SymbolSearchText == "").ToObservableCollection();
                    obs = obs.OrderBy(o => o.Value.Name.ToUpper().StartsWith(SymbolSearchText.ToUpper())).ToObservableCollection();
                    Symbols.Clear();
                    foreach (var item in obs)
                    {
                        Symbols.Add(item);
                    }
                    OnPropertyChanged("Symbols");
                });
            }
            catch { }
        }

        #endregion Methods

        /// <summary>
        /// Write-only; stores the value and raises the notification.
        /// </summary>
        public MWSymbol symbol { set { _mwsymbol = value; OnPropertyChanged("symbol"); } }
        /// <summary>
        /// Runs synchronously. For a pair with a value, both branches clear and reapply the
        /// favourites list template. A symbol already in favourites is removed and the list item
        /// size is set to 0. Otherwise the item size becomes 47 and adding is left to the caller,
        /// as ExecuteAddSymbolToFavorite does with AddFavSymbol.
        /// </summary>
        public void FavoriteAsync(KeyValuePair<long, MWSymbol> symbol)
        {
            if (symbol.Value != null)
            {
            if (FavSymbolDC.Instance.CheckIsInFavSymbol(symbol.Value))
            {
                QuotePage.FavrouteSfListView.ItemTemplate = null;
                SetListView(IsOneClickTradingEnabled, IsAdvancedModeEnabled);
                QuotePage.FavrouteSfListView.ItemSize = 0;
                FavSymbolDC.Instance.RemoveFavSymbol(symbol.Value);
            }
            else
            {
                QuotePage.FavrouteSfListView.ItemTemplate = null;
                SetListView(IsOneClickTradingEnabled, IsAdvancedModeEnabled);


                QuotePage.FavrouteSfListView.ItemSize = 47;

            }
            }
            // When ConstantCodes.IsFav is false, the toggled row is also replaced on the main
            // thread after ErrorDetailsDisplay(Symbols) completes; when it is true, only that call
            // runs.
            if (!ConstantCodes.IsFav)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ErrorDetailsDisplay(Symbols);
                    // Replaces the row holding the toggled symbol with the same pair, so the row
                    // redraws. If no row holds it, nothing is replaced.
                    var item = Symbols.Where(x => x.Value != null && symbol.Value != null && x.Value.Symbol == symbol.Value.Symbol).FirstOrDefault();
                    var index = Symbols.IndexOf(item);
                    if (index >= 0 && item.Value != null)
                        Symbols[index] = new KeyValuePair<long, MWSymbol>(item.Key, item.Value);
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                await ErrorDetailsDisplay(Symbols);
                });
            }
        }
    }
}
