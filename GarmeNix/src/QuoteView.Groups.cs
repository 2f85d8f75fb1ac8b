using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarmeNix.Responses;
using static GarmeNix.Globals.StaticClass.Globals;

namespace GarmeNix
{
    public partial class QuoteView
    {
        /// <summary>
        /// A group of the watch list: its instruments under a letter (or a section's header), the
        /// kind of row the group shows and the list it came from.
        /// </summary>
        public class Helper : ObservableCollection<InstrumentInfo>
        {
            public Helper(int source, string letter, IEnumerable<InstrumentInfo> items) : this(0, source, letter, items)
            {
            }

            public Helper(int kind, int source, string letter, IEnumerable<InstrumentInfo> items) : base(items)
            {
                Kind = kind;
                Source = source;
                Letter = letter;
            }

            public int Kind { get; }
            public int Source { get; }
            public string Letter { get; }
            public IList<InstrumentInfo> Items => this;
        }

        bool built;

        /// <summary>The quotes the customize page last chose, and whether the default label is the chosen one.</summary>
        internal Syncfusion.DataSource.Extensions.GroupResult selectedQuotes;
        internal bool IsDefaultLabelSelected;

        /// <summary>
        /// Once on its page, the view shows the groups the watch list holds and follows them; typing
        /// in the search box filters them; the rows take the mode the settings hold (its segment
        /// shown chosen); the chosen list is built the first time.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (built || Parent == null)
                return;
            built = true;
            Views.CustomizeMWPage.quoteGridPage = this;
            ShownChanged += () => QuoteListSfList.ItemsSource = groupedFilteredListView;
            QuoteListSfList.ItemsSource = groupedFilteredListView;
            headerCollectionView.ItemsSource = headerItems;
            informationBox.TextChanged += (s, e) =>
            {
                nameFilter = e.NewTextValue ?? "";
                RefreshGroupCollection();
            };
            foreach (var list in new[] { FavrouteSfListView, GroupedSfListView, FavGroupedSfListView })
                list.Resources.MergedDictionaries.Add(QuoteListSfList.Resources);
            var oneClick = Settings.OneClickTrading == "true";
            var advanced = Settings.IsAdvanceTradingMode;
            QuoteListSfList.ItemTemplate = (Xamarin.Forms.DataTemplate)QuoteListSfList.Resources[advanced || oneClick ? "AdvancedModeTemplate" : "SimplifiedModeTemplate"];
            UpdateListView(oneClick, advanced);
            modeSegment.SelectedIndex = advanced ? 1 : 0;
            modeSegment.SelectionChanged += ModeSegment_SelectionChanged;
            UpdateCustomButtonLayout(selectedSourceIndex);
            BuildMW();
        }

        /// <summary>The watch list's view model drives this view's lists.</summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is ViewModels.QuoteViewModel viewModel)
            {
                viewModel.QuotePage = this;
                viewModel.SegSource = new ObservableCollection<Syncfusion.XForms.Buttons.SfSegmentItem>(modeSegment.Items.Prepend(new Syncfusion.XForms.Buttons.SfSegmentItem { Text = "Mode" }));
                ViewModels.QuoteSearchDC.Instance.GroupedSfListView = GroupedSfListView;
                ViewModels.QuoteSearchDC.Instance.FavGroupedSfListView = FavGroupedSfListView;
            }
        }

        /// <summary>Another mode chosen (simple or advanced) goes to the watch list's view model.</summary>
        void ModeSegment_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e) =>
            ((ViewModels.QuoteViewModel)BindingContext).SelectModeCommand.Execute(e);

        /// <summary>A tapped row opens its symbol's details.</summary>
        void QuoteListSfList_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e) =>
            ((ViewModels.QuoteViewModel)BindingContext).QuotesTapCommand.Execute(new Syncfusion.ListView.XForms.ItemTappedEventArgs(sender, ((InstrumentInfo)e.Item).Pair));

        /// <summary>The customize button shows on the favourites' list, which the user puts together.</summary>
        void UpdateCustomButtonLayout(int index) => customizeBtn.IsVisible = index == 7;
    }
}
