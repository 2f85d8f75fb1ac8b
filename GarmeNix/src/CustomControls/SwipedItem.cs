using Syncfusion.ListView.XForms;

namespace GarmeNix.CustomControls
{
    /// <summary>The quote row a tap opened: its index and item.</summary>
    public class SwipedItem
    {
        public int RowIndex { get; set; }
        public object ItemData { get; set; }
    }

    /// <summary>How far a tap opens a row.</summary>
    public class SnapSwipe
    {
        public double Offset { get; set; }
    }

    public static class SnapSwipeExtensions
    {
        /// <summary>Opens the row at the index as far as the snap says.</summary>
        public static void SnapSwipe(this SfListView list, int index, SnapSwipe snap) => list.OpenSwipe(index, snap.Offset);
    }
}
