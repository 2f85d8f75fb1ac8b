namespace Syncfusion.TreeView.Engine
{
    using System.ComponentModel;

    /// <summary>
    /// Property change of a node, carried up to the root node.
    /// </summary>
    internal class TreeViewNodePropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public TreeViewNodePropertyChangedEventArgs(TreeViewNode node, string propertyName, PropertyChangeNotificationSource notificationSource) : base(propertyName)
        {
            this.Node = node;
            this.NotificationSource = notificationSource;
        }

        /// <summary>
        /// Gets the node that changed.
        /// </summary>
        public TreeViewNode Node { get; }

        /// <summary>
        /// Gets where the change comes from.
        /// </summary>
        public PropertyChangeNotificationSource NotificationSource { get; }
    }
}
