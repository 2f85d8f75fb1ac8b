using Syncfusion.TreeView.Engine;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// What a node's row shows: the node, whose content the row's views bind to.
    /// </summary>
    [Foundation.Preserve(AllMembers = true)]
    public class TreeNodeViewModel
    {
        public TreeNodeViewModel(TreeViewNode node)
        {
            Node = node;
        }

        public TreeViewNode Node { get; }

        public object Content
        {
            get { return Node.Content; }
        }
    }

    /// <summary>
    /// Marks a row that shows only an expander.
    /// </summary>
    [Foundation.Preserve(AllMembers = true)]
    public class TreeViewExpanderIdentifier
    {
    }
}
