// Stands in for more of the vendor's list view: swiping (which a Forms list doesn't do, so it only keeps its settings), the item size as the row height, the selected items, and a tap's item.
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
