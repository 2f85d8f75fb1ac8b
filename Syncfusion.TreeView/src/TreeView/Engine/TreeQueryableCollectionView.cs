/*
 * Builds nodes from a bound source and keeps a bound CheckedItems collection in step with node
 * check states. EnsureInitialized turns the source's items into top-level nodes, PopulateNodes
 * adds child nodes from requests, and both kinds of item are watched. A node's check change adds
 * or removes its item in CheckedItems, and changes to that collection set node states and refresh
 * the view. Disposing unhooks the collection and stops the watching before the base class
 * detaches.
 */
namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using Syncfusion.TreeView.Engine.Helpers;
    using System.Linq;

    /// <summary>
    /// Represent the Engine for the Queryable TreeView.
    /// <remarks>
    /// Helps to maintain the collection of node and corresponding parameters.
    /// </remarks>
    /// </summary>
    internal partial class TreeQueryableCollectionView : TreeCollectionView
    {
        #region Dependency Properties

        /// <summary>
        /// The source whose items become the top-level nodes; SetSource stores it and
        /// EnsureInitialized reads it.
        /// </summary>
        internal IEnumerable Source;

        /// <summary>
        /// Holds the source object itself, not its first element.
        /// </summary>
        internal object FirstItem;

        private TreeViewRefreshMode refreshMode;

        #endregion

        private System.Collections.ObjectModel.ObservableCollection<object> checkedItems;
        #region TreeViewManagerInternalOverride

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeQueryableCollectionView"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="treeView"><see cref="ITreeCollectionView"/> interface.</param>
        public TreeQueryableCollectionView(IEnumerable source, ITreeCollectionView treeView):base(treeView) 
        {
            // The base constructor has already attached the view and created the root; nodes are
            // built later in EnsureInitialized.
            SetSource(source);
        }

        #endregion

        internal System.Collections.ObjectModel.ObservableCollection<object> CheckedItems
        {
            get
            {
                return checkedItems;
            }

            set
            {
                // Assigning the same reference does nothing. Otherwise the old collection is
                // unhooked, node states are synced to the new one, and only then is the new one
                // hooked.
                var previousCollection = this.checkedItems;
                if (previousCollection != value)
                {
                    if (previousCollection != null)
                        previousCollection.CollectionChanged -= CheckedItems_CollectionChanged;

                    checkedItems = value;
                    SetCheckedItems(checkedItems, true);
                    if (value != null)
                        value.CollectionChanged += CheckedItems_CollectionChanged;
                }
            }
        }

        internal override void Nodes_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            // Here suspension swallows exactly one notification: the flag is cleared, and neither
            // the base handling nor the view sees this change.
            if (SuspendPropertyChangeProcess)
            {
                SuspendPropertyChangeProcess = false;
                return;
            }

            switch (e.PropertyName)
            {
                case "ItemIsExpanded":
                    // Collapsing reports a Remove for the node to the top-level collection and
                    // expanding fires a change on the node, each sized by its visible descendant
                    // count; NotifyCollectionChangedToRootNode uses only the event arguments.
                    if (node.ItemIsExpanded == false)
                    {
                        this.Nodes.NotifyCollectionChangedToRootNode(node, node.GetAllVisibleDescendantsCount(), new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, node));
                    }
                    else
                    {
                        node.FireCollectionChanged(node.GetAllVisibleDescendantsCount());
                    }
                    break;
                case "IsChecked":
                    // Only interactive nodes write their check state into CheckedItems.
                    if (node.IsInteractive == true)
                    {
                        this.UpdateCheckedItems(node);
                    }
                    break;
            }
            base.Nodes_PropertyChanged(node, notificationSource, e);
        }

        #region PopulateRootNodes

        internal void PopulateRootNodes(IEnumerable rootItems)
        {
            // Indexes count from 0 whatever nodes already exist; EnsureInitialized calls this only
            // while Nodes is empty. A null sequence adds nothing.
            int index = 0;
            if (rootItems != null)
            {
                foreach (var item in rootItems)
                {
                    TreeViewNode childNode = new TreeViewNode(item as Object);
                    childNode.IsEnabled = true;
                    // Index is set after Add, so handlers run during Add see the node's previous
                    // Index.
                    this.Nodes.Add(childNode);
                    childNode.Index = index;
                    index++;
                }
            }
        }

        #endregion

        #region PopulateChildNodes

        /// <summary>
        /// Populates the child nodes.
        /// </summary>
        /// <param name="args">The request holding the parent node and its child items.</param>
        internal void PopulateTreeNodes(TreeViewRequestTreeItemsEventArgs args)
        {
            PopulateNodes(args.ParentNode, args.ChildItems);
        }

        /// <summary>
        /// Populates the child node.
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="childItems"></param>
        internal void PopulateNodes(TreeViewNode parentNode, IEnumerable childItems)
        {
            TreeViewNode node = parentNode;

            if (childItems != null)
            {
                // When childItems is the node's own ChildItems, as in a request built by the base
                // RequestTreeItems and passed on by PopulateTreeNodes, no nodes are created; the
                // items are still watched.
                if (childItems != node.ChildItems)
                    CreateTreeNodes(childItems, node.ChildNodes, true, node);

                WatchItems(childItems);
            }            
        }

        #endregion

        /// <summary>
        /// Does nothing while there are no nodes. A null collection unchecks every top-level node
        /// and its descendants.
        /// </summary>
        internal override void SetCheckedItems(System.Collections.ObjectModel.ObservableCollection<object> checkedItems, bool checkAllNodes = false)
        {
            if (checkedItems != null && this.Nodes != null && this.Nodes.Count > 0)
            {
                UpdatedNodesIsChecked(checkedItems, checkAllNodes);
            }
            else if (checkedItems == null && this.Nodes != null && this.Nodes.Count > 0)
            {
                foreach (var rootNode in this.Nodes)
                    TreeViewHelper.UpdateIsCheckedPropertyToAllChildNodes(rootNode, false);
            }
        }

        internal override void UpdateIsCheckedBasedOnCheckedItems(TreeViewNode parentNode, TreeViewNodeCollection childNodes, bool isChecked)
        {
            // A leaf is set to isChecked when checking or when it is not three-state. A
            // three-state node with children ignores isChecked and is true only if every child is
            // checked: with 3 children, 2 of them checked, it becomes false. A three-state leaf
            // being unchecked is left as is.
            if ((isChecked == true || parentNode.IsThreeState == false) && (childNodes == null || (childNodes != null && childNodes.Count == 0)))
            {
                parentNode.SetIsChecked(isChecked);
            }
            else if (parentNode.IsThreeState == true && (childNodes != null && childNodes.Count > 0))
            {
                var isAllChildChecked = childNodes.Count(x => x.IsChecked == true) == childNodes.Count ? true : false;
                parentNode.SetIsChecked(isAllChildChecked);
            }
        }

        internal void UpdatedNodesIsChecked(System.Collections.ObjectModel.ObservableCollection<object> checkedItems, bool cancheckitems)
        {
            foreach (var node in this.Nodes)
            {
                TreeViewHelper.UpdateIsCheckedPropertyToAllChildNodes(node, checkedItems, false);
            }
        }

        internal override void ProcessIsCheckedOnNodeCollectionChanged(NotifyCollectionChangedAction action, TreeViewNode newNode, TreeViewNode oldNode)
        {
            // A new node is unchecked unless its item is in CheckedItems, where its state is kept;
            // without a CheckedItems collection it is unchecked.
            if (newNode != null)
            {
                var node = newNode;
                if ((CheckedItems == null || (CheckedItems != null && TreeViewHelper.GetIsChecked(node.Item, CheckedItems) == false)))
                {
                    node.IsChecked = false;
                }
            }
        }

        internal override void UpdateCheckedItems(TreeViewNode node)
        {
            // Group nodes, nodes without ChilditemCollection, and a missing CheckedItems
            // collection leave CheckedItems untouched.
            if (node != null && node.IsGroupNode == false
                && node.ChilditemCollection != null && CheckedItems != null)
            {
                switch (node.IsChecked)
                {
                    case true:
                        // Checked adds the item once, and only while ItemIsExpanded is false;
                        // unchecked and indeterminate both remove it, so a node that turns null
                        // after a child is unchecked loses its item.
                        if (!CheckedItems.Contains(node.Item) && !node.ItemIsExpanded)
                            CheckedItems.Add(node.Item);
                        break;

                    default:
                        RemoveCheckedItemsRecursivly(node);
                        break;
                }
            }
        }
        #region RemoveEntry

        /// <summary>
        /// Removes the item of the node from the checked items.
        /// </summary>
        /// <param name="node"></param>
        internal void RemoveCheckedItemsRecursivly(TreeViewNode node)
        {
            // Only this node's own item is removed; items of its descendants stay.
            if (CheckedItems.Contains(node.Item))
                CheckedItems.Remove(node.Item);
        }
        #endregion
        #endregion

        #region EnsureInitialized

        /// <summary>
        /// Ensures the initialized.
        /// </summary>
        protected internal override void EnsureInitialized()
        {
            // Nodes are created only when a source is set and none exist yet. The setter also
            // points the root's children at the new collection. The source's items become the
            // top-level nodes, and the source collections are watched.
            if (this.Source != null)
            {
                if (this.Nodes == null)
                {
                    this.Nodes = new TreeViewNodeCollection();
                }
                if (this.Nodes.Count == 0)
                {
                    PopulateRootNodes(this.Source);
                    ChildItems_CollectionChanged();
                }
            }
            // The base then runs PopulateTree over whatever nodes exist, even when Source is null.
            base.EnsureInitialized();
        }

        /// <summary>
        /// Called from the constructor, so an override runs before the derived class's constructor
        /// body.
        /// </summary>
        protected virtual void SetSource(IEnumerable source)
        {
            this.Source = source;
            this.FirstItem = source as object;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (this.checkedItems != null)
                {
                    // The field is cleared directly, bypassing the setter, so node check states
                    // are not touched.
                    this.checkedItems.CollectionChanged -= this.CheckedItems_CollectionChanged;
                    this.checkedItems = null;
                }
                // The source and the nodes' child items stop reaching this view.
                WatchItems(this.Source, false);
                // Watching stops before the base call disposes and clears the nodes, while they
                // are still present.
                if (this.Nodes != null)
                    WatchChildItems(this.Nodes, false);
            }
            base.Dispose(isDisposing);
        }

        #endregion

        #region Events

        private void CheckedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Nothing happens without a view or nodes, and the refresh at the end is skipped too.
            if (this.treeView == null || this.Nodes == null || this.Nodes.Count == 0)
            {
                return;
            }

            // The one-shot suppression clears the flag and ignores this change, with no refresh.
            if (SuspendCheckedItemsChangeProcess)
            {
                SuspendCheckedItemsChangeProcess = false;
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    var item = e.NewItems;
                    foreach (var entry in item)
                    {
                        // Each added item is looked up from the first top-level node and matched
                        // against non-group nodes' items with == on object, which compares
                        // references; a found node is checked.
                        var addedNode = this.Nodes[0].GetNodeWithContent((object n) => (n is TreeViewNode) && (n as TreeViewNode).IsGroupNode == false && (n as TreeViewNode).Item == entry);
                        if (addedNode != null)
                        {
                            addedNode.SetIsChecked(true);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Only the first removed item is handled, so removing several items at once
                    // unchecks one node.
                    var unCheckedNode = this.Nodes[0].GetNodeWithContent((object n) => (n is TreeViewNode) && (n as TreeViewNode).IsGroupNode == false && (n as TreeViewNode).Item == e.OldItems[0]);
                    if (unCheckedNode != null)
                    {
                        unCheckedNode.SetIsChecked(false);
                    }

                    break;

                case NotifyCollectionChangedAction.Replace:
                    // Replace changes no node state but still leads to the refresh below.
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // Reset applies the whole collection again to each top-level subtree.
                    UpdatedNodesIsChecked(this.CheckedItems, true);
                    break;

                default:
                    break;
            }

            // The view must implement IQueryableTreeView; otherwise the cast yields null and the
            // refresh call throws.
            var queryableView = this.treeView as IQueryableTreeView;

            queryableView.RefreshTreeViewItems();
        }

        #endregion
    }
}
