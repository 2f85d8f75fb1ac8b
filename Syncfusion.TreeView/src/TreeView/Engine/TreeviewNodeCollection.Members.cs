namespace Syncfusion.TreeView.Engine
{
    using System.Collections;
    using System.Collections.Specialized;

    public partial class TreeViewNodeCollection : INotifyCollectionChanged
    {
        #region Events

        /// <summary>
        /// Occurs when nodes are added, removed or moved, or rows below a node are shown or hidden.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Adds a node for each item at the end; items that are nodes are added as they are.
        /// </summary>
        internal void AddRangeToLast(IEnumerable items)
        {
            foreach (var item in items)
                this.Add(item as TreeViewNode ?? new TreeViewNode(item));
        }

        /// <summary>
        /// Raises CollectionChanged.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.CollectionChanged != null)
                this.CollectionChanged(this, e);
        }

        /// <summary>
        /// Links an added node and its subtree to this collection's owner, one level below it.
        /// </summary>
        private void SetParentNode(TreeViewNode node)
        {
            if (this.ParentNode == null)
                return;
            node.ParentNode = this.ParentNode;
            if (node.Level != this.ParentNode.Level + 1)
                node.Level = this.ParentNode.Level + 1;
            node.RecalculateMaxLevel();
        }

        #endregion
    }
}
