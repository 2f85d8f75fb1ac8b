// Stands in for more of the vendor's list view: swiping and scrolling (which a Forms list doesn't report, so it keeps their settings), the row layout, the item size as the row height, the selected items, and a tap's item.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Syncfusion.ListView.XForms
{
    public partial class SfListView
    {
        public bool AllowSwiping { get; set; }

        public double SwipeOffset { get; set; }

        public double ItemSize
        {
            get => RowHeight;
            set => RowHeight = (int)value;
        }

        ObservableCollection<object> selectedItems;

        /// <summary>The selected items; clearing them clears the list's selection.</summary>
        public ObservableCollection<object> SelectedItems
        {
            get
            {
                if (selectedItems == null)
                {
                    selectedItems = new ObservableCollection<object>();
                    selectedItems.CollectionChanged += (s, e) =>
                    {
                        if (e.Action == NotifyCollectionChangedAction.Reset)
                            SelectedItem = null;
                    };
                }
                return selectedItems;
            }
        }
    }

    public partial class ItemTappedEventArgs
    {
        public ItemTappedEventArgs()
        {
        }

        public ItemTappedEventArgs(object sender, object itemData)
        {
            ItemData = itemData;
        }
    }
}

namespace Syncfusion.ListView.XForms
{
    public partial class SfListView
    {
        /// <summary>Whether a scroll is under way (saving waits until it ends); a Forms list tells none, so it is what was set.</summary>
        public bool ImpactsScrolling { get; set; }

        /// <summary>The layout the rows follow (its columns); kept as set.</summary>
        public Xamarin.Forms.Layout Layout { get; set; }
    }
}

namespace Syncfusion.ListView.XForms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public enum DragAction { Start, Dragging, Drop }

    public enum ScrollState { Idle, Dragging, Fling, Programmatic }

    public class ItemDraggingEventArgs : EventArgs
    {
        public DragAction Action { get; set; }
        public bool Cancel { get; set; }
    }

    public class SwipingEventArgs : EventArgs
    {
        public double Offset { get; set; }
        public bool Cancel { get; set; }
    }

    public class SwipeStartedEventArgs : EventArgs
    {
        public int RowIndex { get; set; }
        public object ItemData { get; set; }
    }

    public class ResetSwipeEventArgs : EventArgs
    {
    }

    public class ScrollStateChangedEventArgs : EventArgs
    {
        public ScrollState ScrollState { get; set; }
    }

    public partial class SfListView
    {
        /// <summary>A Forms list neither drags, swipes nor reports its scrolling: these come only from the list's own calls (ResetSwipe, a snapped swipe).</summary>
        public event EventHandler<ItemDraggingEventArgs> ItemDragging;
        public event EventHandler<SwipingEventArgs> Swiping;
        public event EventHandler<SwipeStartedEventArgs> SwipeStarted;
        public event EventHandler<ResetSwipeEventArgs> SwipeReset;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        public Xamarin.Forms.Color SelectionBackgroundColor { get; set; }

        /// <summary>The selected row's index in the items (none while nothing is selected).</summary>
        public IList<int> SelectedIndex
        {
            get
            {
                var items = ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                return SelectedItem == null ? new List<int>() : new List<int> { items.IndexOf(SelectedItem) };
            }
        }

        /// <summary>Closes an open row: the swipe offset goes back to 0.</summary>
        public void ResetSwipe()
        {
            SwipeOffset = 0;
            SwipeReset?.Invoke(this, new ResetSwipeEventArgs());
        }

        /// <summary>Opens the row at the index to the offset, as a swipe that starts there.</summary>
        public void OpenSwipe(int index, double offset)
        {
            var args = new SwipingEventArgs { Offset = offset };
            Swiping?.Invoke(this, args);
            if (args.Cancel)
                return;
            var items = ItemsSource?.Cast<object>().ToList();
            SwipeStarted?.Invoke(this, new SwipeStartedEventArgs { RowIndex = index, ItemData = items != null && index >= 0 && index < items.Count ? items[index] : null });
            SwipeOffset = offset;
        }
    }
}
