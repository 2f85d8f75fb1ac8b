namespace Syncfusion.TreeView.Engine
{
    /// <summary>
    /// The root node of a collection view: the parent of the top-level nodes, always expanded,
    /// which hands every change raised in the tree to its view.
    /// </summary>
    internal class TopLevelNode : TreeViewNode
    {
        public TopLevelNode(TreeCollectionView view)
        {
            this.View = view;
            this.Level = -1;
            this.IsExpanded = true;
            this.TreeViewNodePropertyChanged += view.Nodes_PropertyChanged;
            this.TreeViewNodeChildNodesCollectionChanged += view.Nodes_CollectionChanged;
        }

        /// <summary>
        /// Gets the collection view that owns this root.
        /// </summary>
        internal TreeCollectionView View { get; }
    }
}
