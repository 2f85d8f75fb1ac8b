namespace Syncfusion.TreeView.Engine
{
    using System.Collections;
    using Syncfusion.TreeView.Engine.Helpers;
    using System.Linq;

    /// <summary>
    /// Represent the Engine for the Queryable TreeView.
    /// <remarks>
    /// Helps to maintain the collection of node and corresponding parameters.
    /// </remarks>
    /// </summary>
    internal partial class TreeNestedCollectionView : TreeQueryableCollectionView
    {
        #region Constructor

        public TreeNestedCollectionView(IEnumerable source, ITreeCollectionView treeView) : base(source, treeView)
        {
        }

        #endregion

        #region Methods

        #region Internal

        #region RequestTreeItems

       /// <summary>
       /// Requests the tree items.
       /// </summary>
       /// <param name="e">The request holding the parent node and its child items.</param>
        internal override void RequestTreeItems(TreeViewRequestTreeItemsEventArgs e)
        {
            // e.ParentNode must be set whenever ChildItems is set.
            if (e != null && e.ChildItems != null)
            {
                var node = e.ParentNode;

                CreateTreeNodes(e.ChildItems, node.ChildNodes, true, node);

                ChildItems_CollectionChanged();
                
                // A node whose expansion state is unknown becomes expanded once its children
                // exist.
                if(node.IsExpanded == null)
                    node.IsExpanded = true;
            }
        }

        #endregion

        #endregion
        #endregion
    }
}
