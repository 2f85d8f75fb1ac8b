/*
 * Implements a quote list control that behaves like the simple list view, except that a manual
 * swipe is also tracked. Tapping a row animates it and snaps it open to near the full display
 * width. Dragging or scrolling while a row is tracked closes it again. The shared _swipedItem
 * field is created by a tap or by the first swipe and filled in by SwipeStarted. A swipe reset
 * clears it, so later drags and scrolls stop resetting.
 */
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Essentials;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using GarmeNix.ViewModels;
using System.Diagnostics;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;

namespace GarmeNix.CustomControls
{
    public partial class SimpleListViewAdvanceMode : ContentView
    {
        /// <summary>
        /// Non-null whenever a row has been tapped or swiped and not yet reset.
        /// </summary>
        SwipedItem _swipedItem;

        void QuoteList_ItemDragging(object sender, ItemDraggingEventArgs e)
        {
            if (_swipedItem != null)
                oneClickTradingQuoteList.ResetSwipe();
        }

        public SimpleListViewAdvanceMode(QuoteViewModel quoteViewModel)
        {
            InitializeComponent();

            oneClickTradingQuoteList.ItemDragging += QuoteList_ItemDragging;
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            SnapSwipe swipeOffSet;
            // Width in device-independent units; the snap offset is this minus 100.
            var width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

            try
            {
                // The cast and animations are inside the try, so a failure is logged to Debug
                // output and does not stop the snap.
                var tap = (Frame)sender;
                tap.AnchorX = 0.5;
                await tap.ScaleTo(0.8, 120, Easing.Linear);
                tap.AnchorX = 1;
                await tap.ScaleTo(1, 120, Easing.Linear);
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"{ex}");
            }

            // Replaces any previously tracked item; SwipeStarted then fills in the new row.
            _swipedItem = new SwipedItem();
            oneClickTradingQuoteList.ResetSwipe();
            // Snaps the row open to the display width in device-independent units minus 100, e.g.
            // 1080 pixels at density 3 give an offset of 260.
            swipeOffSet = new SnapSwipe { Offset = width - 100 };
            // Opens the first entry of SelectedIndex.
            oneClickTradingQuoteList.SnapSwipe(oneClickTradingQuoteList.SelectedIndex[0], swipeOffSet);
            oneClickTradingQuoteList.SelectionBackgroundColor = (Color)Application.Current.Resources["selectionColor"];
        }

        void oneClickTradingQuoteList_Swiping(object sender, SwipingEventArgs e)
        {
            // Stops a drag past 150 units either way.
            if (Math.Abs(e.Offset) > 150)
                e.Cancel = true;
        }

        void oneClickTradingQuoteList_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
            // A manual swipe may start without a prior tap, so the tracked item is created on demand.
            if (_swipedItem == null)
                _swipedItem = new SwipedItem();
            _swipedItem.RowIndex = e.RowIndex;
            _swipedItem.ItemData = e.ItemData;
        }

        void oneClickTradingQuoteList_SwipeReset(object sender, ResetSwipeEventArgs e)
        {
            // Marks no row as open, so ItemDragging and ScrollStateChanged stop calling
            // ResetSwipe.
            _swipedItem = null;
        }

        void Button_Clicked(object sender, EventArgs e)
        {

        }

        void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            // Resets unconditionally, whether or not a row is tracked.
            oneClickTradingQuoteList.ResetSwipe();
        }

        void quoteList_ScrollStateChanged(object sender, ScrollStateChangedEventArgs e)
        {
            // Closes an open row as soon as the scroll state changes.
            if (_swipedItem != null)
                oneClickTradingQuoteList.ResetSwipe();
        }
    }
}
