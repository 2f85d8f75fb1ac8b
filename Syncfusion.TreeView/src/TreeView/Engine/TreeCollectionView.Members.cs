namespace Syncfusion.TreeView.Engine
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.Linq;
    using Syncfusion.TreeView.Engine.Helpers;

    internal partial class TreeCollectionView
    {
        #region Fields

        private string childPropertyName;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the tree view attached to this view.
        /// </summary>
        internal ITreeCollectionView TreeView
        {
            get { return this.treeView; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the name of the item property that holds an item's children.
        /// </summary>
        internal void SetChildPropertyCore(string childPropertyName)
        {
            this.childPropertyName = childPropertyName;
        }

        /// <summary>
        /// Gets an item's children through the child property; null without one.
        /// </summary>
        internal IEnumerable GetChildItems(object item)
        {
            return TreeViewHelper.GetValue(item, this.childPropertyName) as IEnumerable;
        }

        /// <summary>
        /// Loads the children of an expanded node that has children still to load, through the
        /// tree view's load-on-demand command when it has one, else through RequestTreeItems.
        /// Expanded descendants are loaded the same way, and children follow a checked node.
        /// </summary>
        internal void PopulateTreeOnExpanded(TreeViewNode node)
        {
            if (node == null || !node.IsExpanded)
                return;
            if (node.ChildNodes.Count == 0 && node.HasChildNodes)
            {
                var command = treeView != null ? treeView.LoadOnDemandCommand : null;
                if (command == null)
                    RequestTreeItems(node);
                else if (command.CanExecute(node))
                    command.Execute(node);
                if (node.IsChecked == true)
                    node.UpdateAllDescendantNodesIsChecked(this, node, false, true);
            }

            foreach (var child in node.ChildNodes.ToList())
                PopulateTreeOnExpanded(child);
        }

        /// <summary>
        /// Builds a detached node for an item, with its checked state set for a new node.
        /// </summary>
        internal TreeViewNode CreateTreeNode(object item, bool isExpanded, TreeViewNode parentNode)
        {
            var node = new TreeViewNode(item, parentNode != null ? parentNode.Level + 1 : 0, isExpanded, null);
            ProcessIsCheckedOnNodeCollectionChanged(NotifyCollectionChangedAction.Add, node, null);
            // The node is detached, so there are no children to push its state to yet.
            node.ShouldUpdateChildNodes = false;
            return node;
        }

        #endregion
    }
}
