namespace Syncfusion.TreeView.Engine
{
    using Syncfusion.TreeView.Engine.Helpers;

    /// <summary>
    /// Represent the Engine which is Unbound. i.e this will not work with MVVM.
    /// Helps to maintain the collection of node and corresponding parameters.
    /// </summary>
    internal class TreeUnboundCollectionView : TreeCollectionView
    {
        #region constructor

        public TreeUnboundCollectionView(TreeViewNodeCollection treeViewNodes, ITreeCollectionView treeView) : base(treeView)
        {
            // The caller's collection becomes Nodes and also the root node's children.
            Nodes = treeViewNodes;
        }

        #endregion

        #region Methods

        #region internal methods
        /// <summary>
        /// Builds nodes only when both the child items and the parent node are present. The new
        /// nodes are created expanded and without a parent argument.
        /// </summary>
        internal override void RequestTreeItems(TreeViewRequestTreeItemsEventArgs e)
        {
            TreeViewRequestTreeItemsEventArgs nodeDetails = e;
            if (nodeDetails.ChildItems != null && nodeDetails.ParentNode != null)
            {
                CreateTreeNodes(nodeDetails.ChildItems, nodeDetails.ParentNode.ChildNodes, true);
            }
        }

        #endregion

        #region Protected Methods
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
        }
        #endregion

        #endregion
    }
}
