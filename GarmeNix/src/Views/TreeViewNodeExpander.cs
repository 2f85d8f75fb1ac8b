using Xamarin.Forms;

namespace GarmeNix.Views
{
    /// <summary>The expander at the end of a tree node's cell: whether the node is open.</summary>
    public class TreeViewNodeExpander : ContentView
    {
        public bool IsExpanded { get; set; }
    }
}
