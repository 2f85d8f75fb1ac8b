/*
 * Lets the user choose market-watch quotes grouped by header, then saves the choice and restores
 * the quote grid from `QuoteViewModel.source`. Tapping a group header selects or clears all of its
 * items and rebinds the grid's layout. Saving hides the quote grid views, closes the modal, and
 * stores the list.
 */
using System;
using System.Linq;
using Syncfusion.DataSource;
using Syncfusion.DataSource.Extensions;
using GarmeNix.Interfaces;
using GarmeNix.Models;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    public partial class CustomizeMWPage : Xamarin.Forms.ContentPage
    {
        public CustomizeMWPage(QuoteViewModel quotesViewModel)
        {
            InitializeComponent();
        }

        void SetDefaultValues()
        {
            var quoteGridPage = CustomizeMWPage.quoteGridPage;

            quoteGridPage.displayStackLayout.IsVisible = false;
            quoteGridPage.quotesListView.IsVisible = false;
            quoteGridPage.quotegroupByLabelScrollView.IsVisible = false;
        }

        /// <summary>
        /// Saving is refused while the list is scrolling. Otherwise the grid is hidden and the
        /// modal closed before the selection is stored.
        /// </summary>
        async void Save_Clicked(object sender, EventArgs e)
        {

            if (listView.ImpactsScrolling)
            {
                return;
            }

            SetDefaultValues();
            await App.Current.MainPage.Navigation.PopModalAsync();

            listView.ImpactsScrolling = false;
            MarketWatchViewModel.SaveUserMarketWatch(listView);
        }

        /// <summary>
        /// Selects every item when any item in the tapped group is unselected, and clears all items
        /// otherwise. For example, a group of 3 with 2 selected becomes 3 selected, and a second
        /// tap clears all of them. The header's first child must be a `Grid` whose second child is
        /// a `Label`.
        /// </summary>
        void HeaderGroupTapped(object sender, EventArgs e)
        {
            var headerTapped = sender as Layout<View>;

            if (headerTapped != null)
            {
                var headertappedText = (Label)((Grid)headerTapped.Children[0]).Children[1];

                if (headertappedText.Text != null)
                {
                    // The list's binding context must be an `ItemGroupingViewModel`; otherwise
                    // this is null and the lookup throws.
                    ItemGroupingViewModel itemsGroupedInViewModel = listView.BindingContext as ItemGroupingViewModel;
                    var group = itemsGroupedInViewModel.ItemsInGroups.FirstOrDefault(i => i.Key == headertappedText.Text);
                    if (group != null)
                    {
                        if (group.Items.Any(item => item.IsSelected == false))
                        {
                            foreach (var item in group.Items)
                                item.IsSelected = true;
                        }
                        else
                        {
                            foreach (var item in group.Items)
                                item.IsSelected = false;
                        }
                    }
                }
            }
            // Runs on every tap, including when the sender is not a layout.
            quoteGridPage.selectedQuotes = QuoteViewModel.source;
            RefreshGroupHeader(quoteGridPage.selectedQuotes);
            quoteGridPage.IsDefaultLabelSelected = false;
            quoteGridPage.HistoricalButton.IsVisible = false;
            quoteGridPage.historicalLabel.IsVisible = false;

        }

        /// <summary>
        /// A top-level group (no parent) binds through `syncfusionLayout`, and a nested group binds
        /// through `parentLayout`. Both use the same grid layout.
        /// </summary>
        void RefreshGroupHeader(Syncfusion.DataSource.Extensions.GroupResult group)
        {
            if (group.ParentGroup == null)
            {
                quoteGridPage.syncfusionLayout.BindingContext = new ItemGroupingViewModel();
                quoteGridPage.syncfusionLayout.ItemsSource = group.Items;
                quoteGridPage.quotesListView.Layout = quoteGridPage.grid;
                quoteGridPage.quotesListView.BindingContext = quoteGridPage.syncfusionLayout;
            }
            else
            {
                quoteGridPage.parentLayout.BindingContext = new ItemGroupingViewModel();
                quoteGridPage.parentLayout.ItemsSource = group.Items;
                quoteGridPage.quotesListView.Layout = quoteGridPage.grid;
                quoteGridPage.quotesListView.BindingContext = quoteGridPage.parentLayout;
            }
        }
    }
}
