using Xamarin.Forms;

namespace GarmeNix.Views
{
    /// <summary>A tree node's cell: its views, and the details tab it opens.</summary>
    public class CellView : Grid
    {
        public TreePageSelection TabItem { get; set; }
    }
}
