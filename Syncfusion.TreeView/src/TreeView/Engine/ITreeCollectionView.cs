namespace Syncfusion.TreeView.Engine
{
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Windows.Input;

    /// <summary>
    /// The tree view that owns a collection view; the view reports node changes to it.
    /// </summary>
    public interface ITreeCollectionView
    {
        /// <summary>
        /// Gets or sets the command run with a node that expands with children still to load.
        /// </summary>
        ICommand LoadOnDemandCommand { get; set; }

        /// <summary>
        /// Gets or sets how checking a node affects its parent and children.
        /// </summary>
        CheckBoxMode CheckBoxMode { get; set; }

        /// <summary>
        /// Called when a user change checks or unchecks a node.
        /// </summary>
        void RaiseNodeCheckedEvent(TreeViewNode treeViewNode);

        /// <summary>
        /// Called for every property change of a node in the tree.
        /// </summary>
        void Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e);

        /// <summary>
        /// Called when a node's child items source is replaced.
        /// </summary>
        void ChildItemsSourceChanged(TreeViewNode node, int oldChildNodesCount, int newChildNodescount, PropertyChangedEventArgs e);

        /// <summary>
        /// Called when rows are added under a node or removed from it; count is their number.
        /// </summary>
        void Node_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e);
    }
}
