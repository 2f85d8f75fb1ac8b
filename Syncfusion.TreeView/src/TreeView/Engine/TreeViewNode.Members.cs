namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;

    public partial class TreeViewNode
    {
        #region Fields

        /// <summary>
        /// Marks where the node's next changes come from.
        /// </summary>
        internal PropertyChangeNotificationSource notificationsource;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a collapsed node holding the given item.
        /// </summary>
        internal TreeViewNode(object item) : this(item, 0, false, null)
        {
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets the data item of this node, which is its content.
        /// </summary>
        internal object Item
        {
            get { return this.Content; }
        }

        /// <summary>
        /// Gets the child items of the item, read through the owning view's child property.
        /// </summary>
        internal IEnumerable ChildItems
        {
            get
            {
                var view = this.CollectionView;
                return view != null ? view.GetChildItems(this.Item) : null;
            }
        }

        /// <summary>
        /// Gets the source collection that holds this node's item; null for unbound nodes.
        /// </summary>
        internal IEnumerable ChilditemCollection
        {
            get
            {
                if (this.ParentNode is TopLevelNode)
                {
                    var view = this.CollectionView as TreeQueryableCollectionView;
                    return view != null ? view.Source : null;
                }

                return this.ParentNode != null ? this.ParentNode.ChildItems : null;
            }
        }

        /// <summary>
        /// Gets the collection view whose root holds this node, if any.
        /// </summary>
        internal TreeCollectionView CollectionView
        {
            get
            {
                var node = this;
                while (node.ParentNode != null)
                    node = node.ParentNode;
                var root = node as TopLevelNode;
                return root != null ? root.View : null;
            }
        }

        internal int Index { get; set; }

        internal bool IsEnabled { get; set; } = true;

        internal bool IsInteractive { get; set; } = true;

        internal bool IsGroupNode { get; set; }

        /// <summary>
        /// Gets whether the check box can show a mixed state: only in recursive mode.
        /// </summary>
        internal bool IsThreeState
        {
            get
            {
                var view = this.CollectionView;
                return view != null && view.TreeView != null && view.TreeView.CheckBoxMode == CheckBoxMode.Recursive;
            }
        }

        internal bool ItemIsExpanded
        {
            get { return this.IsExpanded; }
        }

        /// <summary>
        /// Gets whether the node is shown: every ancestor is expanded.
        /// </summary>
        internal bool IsVisible
        {
            get { return this.ParentNode == null || (this.ParentNode.IsExpanded && this.ParentNode.IsVisible); }
        }

        /// <summary>
        /// Gets the number of rows from the top of the tree down to this node, itself included.
        /// </summary>
        internal int TotalCount
        {
            get
            {
                if (this.ParentNode == null)
                    return 0;
                var count = this.ParentNode.TotalCount + 1;
                foreach (var sibling in this.ParentNode.ChildNodes)
                {
                    if (sibling == this)
                        break;
                    count += sibling.VisibleNodesCount + 1;
                }

                return count;
            }
        }

        #endregion

        #region Internal Methods

        internal void ResetYAmount()
        {
            this.yAmountCache = 0;
        }

        /// <summary>
        /// Counts the descendants shown while this node is expanded.
        /// </summary>
        internal int GetAllVisibleDescendantsCount()
        {
            this.RecalculateYAmount();
            return this.yAmountCache;
        }

        /// <summary>
        /// Reports count rows added below this node to the topmost ancestor's listeners.
        /// </summary>
        internal void FireCollectionChanged(int count)
        {
            var root = this;
            while (root.ParentNode != null)
                root = root.ParentNode;
            if (root.TreeViewNodeChildNodesCollectionChanged != null)
                root.TreeViewNodeChildNodesCollectionChanged(this, count, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, this));
        }

        /// <summary>
        /// Finds the first node, from this node and its descendants on through its following
        /// siblings' subtrees, that matches.
        /// </summary>
        internal TreeViewNode GetNodeWithContent(Func<object, bool> predicate)
        {
            var siblings = this.ParentNode != null ? this.ParentNode.ChildNodes : null;
            var start = siblings != null ? siblings.IndexOf(this) : -1;
            if (start < 0)
                return FindNode(this, predicate);
            for (int i = start; i < siblings.Count; i++)
            {
                var found = FindNode(siblings[i], predicate);
                if (found != null)
                    return found;
            }

            return null;
        }

        /// <summary>
        /// Syncs the view's checked items from the node and its descendants. With
        /// Nodes_isCheckedUpdateonAsyncLoading, children of a checked node (such as ones just
        /// loaded) are checked as well.
        /// </summary>
        internal void UpdateAllDescendantNodesIsChecked(TreeCollectionView view, TreeViewNode node, bool canRaiseCheckedEvent, bool Nodes_isCheckedUpdateonAsyncLoading = false)
        {
            view.UpdateCheckedItems(node);
            foreach (var child in node.ChildNodes)
            {
                if (Nodes_isCheckedUpdateonAsyncLoading && node.IsChecked == true && child.IsChecked != true)
                {
                    child.SetIsChecked(true);
                    if (canRaiseCheckedEvent && view.TreeView != null)
                        view.TreeView.RaiseNodeCheckedEvent(child);
                }

                UpdateAllDescendantNodesIsChecked(view, child, canRaiseCheckedEvent, Nodes_isCheckedUpdateonAsyncLoading);
            }
        }

        #endregion

        #region Private Methods

        private static TreeViewNode FindNode(TreeViewNode node, Func<object, bool> predicate)
        {
            if (predicate(node))
                return node;
            foreach (var child in node.ChildNodes)
            {
                var found = FindNode(child, predicate);
                if (found != null)
                    return found;
            }

            return null;
        }

        #endregion
    }
}
