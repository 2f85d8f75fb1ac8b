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
