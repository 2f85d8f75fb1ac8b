namespace Syncfusion.TreeView.Engine
{
    /// <summary>
    /// Where a node's property change comes from.
    /// </summary>
    public enum PropertyChangeNotificationSource
    {
        /// <summary>
        /// The node itself changed.
        /// </summary>
        Node,

        /// <summary>
        /// The change follows a change of the node's child items collection.
        /// </summary>
        ChildNodesCollectionCollectionChanged
    }
}
