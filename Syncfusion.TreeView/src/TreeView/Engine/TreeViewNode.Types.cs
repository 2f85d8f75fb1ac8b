using System.ComponentModel;
using System.Collections.Specialized;
using Xamarin.Forms.Internals;
using Syncfusion.XForms.TreeView;

namespace Syncfusion.TreeView.Engine
{
    // The enum contains the options of the population of child nodes in lazy loading scenario.
    [Preserve(AllMembers = true)]
    public enum TreeNodePopulationMode
    {
        /// <summary>
        /// Node's children is populated inmidiately.
        /// </summary>
        Instant = 0,

        /// <summary>
        /// Node's children is populated on demand.
        /// </summary>
        OnDemand = 1
    }

    /// <summary>
    /// Selects how the tree refreshes after a change to its nodes.
    /// </summary>
    internal enum TreeViewRefreshMode
    {
        /// <summary>
        /// No refresh is pending, so changes are applied at once.
        /// </summary>
        None,
        /// <summary>
        /// Refresh is held back so a batch of changes is applied in one pass instead of once per
        /// change.
        /// </summary>
        DeferRefresh,
        /// <summary>
        /// Only the affected node is refreshed rather than the whole tree.
        /// </summary>
        NodeRefresh
    }

    /// <summary>
    /// Represents a method that handles the event that is raised when the ChildNodes collection of the TreeViewNode is changed.
    /// </summary>
    /// <param name="treeViewNode"></param>
    /// <param name="count"></param>
    /// <param name="e"></param>
    internal delegate void TreeViewNodeChildNodesCollectionChangedEventHandler(TreeViewNode treeViewNode, int count, NotifyCollectionChangedEventArgs e);

    /// <summary>
    /// Represents a method that handles the event that is raised when the property value of TreeViewNode is changed.
    /// </summary>
    /// <param name="treeViewNode"></param>
    /// <param name="notificationSource"></param>
    /// <param name="e"></param>
    internal delegate void TreeViewNodePropertyChangedEventHandler(TreeViewNode treeViewNode, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e);
}
