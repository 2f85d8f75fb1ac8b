/*
 * Keeps the tree's top-level node collection under a root node and carries node changes to an
 * attached view. Node property and collection notifications enter through Nodes_PropertyChanged
 * and Nodes_CollectionChanged, which handle expansion and check state and then forward to the view
 * when one is attached. Checking spreads down through UpdateChildNodes and up through
 * UpdateParentNodesBasedonChildIsCheckedChanged, with SuspendPropertyChangeProcess raised during
 * the spread. ExpandNodes and CollapseNodes walk the tree to a depth limit, and several virtual
 * hooks are empty here for derived views to fill. Detaching or disposing disposes and clears the
 * top-level nodes and drops the view.
 */
namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Syncfusion.TreeView.Engine.Helpers;
    using System.Linq;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Helps to maintain the collection of node and corresponding parameters.That are required to update the treeviw to its view layer.
    /// </summary>
    internal partial class TreeCollectionView : IDisposable
    {
        #region Internal Variables
        /// <summary>
        /// One-shot switch read by the queryable view's checked-items handler, which clears it and
        /// skips that single notification.
        /// </summary>
        internal bool SuspendCheckedItemsChangeProcess;
        /// <summary>
        /// While true, Nodes_PropertyChanged here skips expansion and check handling but still
        /// forwards the change to the view; it is raised during check spreading and PopulateTree.
        /// </summary>
        internal bool SuspendPropertyChangeProcess;
        /// <summary>
        /// Backing store for Nodes; the same collection is also the root node's ChildNodes.
        /// </summary>
        internal TreeViewNodeCollection NodeCollection;
        #endregion

        #region Protected Variables
        /// <summary>
        /// Used to access the view engine that is attached to this manager. 
        /// </summary>
        protected ITreeCollectionView treeView;
        #endregion

        #region Private Variables
        /// <summary>
        /// Holds the top-level nodes as its children; assigning it replaces Nodes with its
        /// ChildNodes.
        /// </summary>
        TopLevelNode rootNode;
        #endregion

        #region Constructor

        public TreeCollectionView()
        {
            RootNode = new TopLevelNode(this);
        }

        /// <summary>
        /// Intializes a new instance of <see cref="TreeCollectionView"/> that is responsible for maintaining the collection of nodes that are shown on the view.
        /// </summary>
        /// <param name="treeView"><see cref="ITreeCollectionView"/> interface.</param>
        public TreeCollectionView(ITreeCollectionView treeView)
        {
            // The view is attached first, so treeView is already set when RootNode and Nodes are
            // assigned.
            AttachTreeView(treeView);
            RootNode = new TopLevelNode(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the RootNodes<see cref="TreeViewNodeCollection"/>
        /// </summary>
        public TreeViewNodeCollection Nodes
        {
            get
            {
                return NodeCollection;
            }

            internal set
            {
                NodeCollection = value;
                // Keeping the root's ChildNodes equal to Nodes lets the root recompute its maximum
                // level over the new collection.
                RootNode.ChildNodes = NodeCollection;
                RootNode.RecalculateMaxLevel();
            }
        }

        /// <summary>
        /// Gets or sets the RootNode<see cref="TopLevelNode"/>
        /// </summary>
        internal TopLevelNode RootNode
        {
            get { return rootNode; }
            set
            {
                // Assigning the same root again is ignored, so Nodes is not reset.
                if (rootNode != value)
                {
                    rootNode = value;
                    // Setting Nodes here reassigns the same collection to rootNode.ChildNodes and
                    // recalculates the maximum level.
                    Nodes = rootNode.ChildNodes;
                }
            }
        }
        #endregion

        #region Public Methods

        public virtual void DetachTreeView()
        {
            // Handlers come off first, then each top-level node is disposed and the collection
            // cleared; with treeView null afterwards, Nodes_PropertyChanged and
            // Nodes_CollectionChanged forward nothing.
            if (this.Nodes != null)
            {
                UnWireEvents();
                if (Nodes.Any())
                {
                    Nodes.ForEach((i) => i.Dispose());
                }
                Nodes.Clear();
            }
            treeView = null;
        }

        public virtual void AttachTreeView(ITreeCollectionView treeView)
        {
            this.treeView = treeView;
        }

        public void Dispose()
        {
            // Disposing comes down to detaching the view.
            Dispose(true);
        }

        #endregion

        #region Internal Methods

        internal virtual void SetCheckedItems(ObservableCollection<Object> checkedItems, bool checkAllNodes = false)
        {
        }

        internal virtual void UpdateIsCheckedBasedOnCheckedItems(TreeViewNode parentNode, TreeViewNodeCollection childNodes, bool isChecked)
        {
            // The default ignores the children and sets the parent straight to isChecked; the
            // queryable view overrides this.
            parentNode.SetIsChecked(isChecked);
        }

        /// <summary>
        /// An expanded node loads its children and then reports "ItemIsExpanded". A user check is
        /// pushed to the children and parents in recursive mode. Every change reaches the view.
        /// </summary>
        internal virtual void Nodes_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            if (!SuspendPropertyChangeProcess)
            {
                if (e.PropertyName == "IsExpanded")
                {
                    PopulateTreeOnExpanded(node);
                    node.RaisedOnPropertyChanged("ItemIsExpanded");
                }
                else if (e.PropertyName == "IsChecked" && node.ShouldUpdateChildNodes)
                {
                    // The flag is consumed before spreading; a check change without it still
                    // reaches the view but is neither spread nor reported as a checked event.
                    node.ShouldUpdateChildNodes = false;
                    if (treeView != null && treeView.CheckBoxMode == CheckBoxMode.Recursive)
                    {
                        // Recursive mode pushes the state down to qualifying descendants, then
                        // recomputes each ancestor from its children.
                        UpdateChildNodes(node, node.IsChecked);
                        UpdateParentNodesBasedonChildIsCheckedChanged(node, node.IsChecked);
                    }
                    if (treeView != null)
                        treeView.RaiseNodeCheckedEvent(node);
                }
            }
            // Forwarding happens even while suspended, so the view also sees changes made during
            // spreading.
            if (treeView != null)
                treeView.Node_PropertyChanged(node, notificationSource, e);
        }

        internal virtual void UpdateCheckedItems(TreeViewNode node)
        {

        }

        internal void UpdateChildNodes(TreeViewNode treeViewNode, bool? isChecked, bool canUpdateCheckedItems = true)
        {
            // A node without children returns at once. Hidden, non-interactive or disabled
            // children are skipped with their whole subtree, so checking a parent whose middle
            // child is disabled leaves that child and its descendants unchanged.
            if (treeViewNode.ChildNodes == null || treeViewNode.ChildNodes.Count == 0)
            {
                return;
            }
            SuspendPropertyChangeProcess = true;
            foreach (var child in treeViewNode.ChildNodes)
            {
                if (child != null && child.IsVisible && child.IsInteractive && child.IsEnabled)
                {
                    child.IsChecked = isChecked;
                    if (child.ChildNodes != null && child.ChildNodes.Count > 0)
                    {
                        UpdateChildNodes(child, isChecked, canUpdateCheckedItems);
                    }
                }
            }
            // Each recursive level also runs this update on its own node; true passes the extra
            // flag, while false and null do not.
            if (canUpdateCheckedItems)
            {
                if (isChecked == true)
                {
                    treeViewNode.UpdateAllDescendantNodesIsChecked(this, treeViewNode, false, true);
                }
                else
                {
                    treeViewNode.UpdateAllDescendantNodesIsChecked(this, treeViewNode, false);
                }
            }
            SuspendPropertyChangeProcess = false;
        }

        internal void UpdateParentNodesBasedonChildIsCheckedChanged(TreeViewNode childNode, bool? isChecked, bool canUpdateCheckedItems = true)
        {
            // A node with no ParentNode has no ancestors to recompute.
            if (childNode.ParentNode == null)
            {
                return;
            }
            SuspendPropertyChangeProcess = true;
            TreeViewNode child = null;
            TreeViewNode parentNode = childNode.ParentNode;
            // Walks upward one ancestor at a time, recomputing each qualifying one from its
            // children; for A > B > C with C changed, B is recomputed first and A then sees B's
            // new state.
            do
            {
                child = parentNode;
                if (child != null && child.IsVisible && child.IsInteractive && child.IsEnabled)
                {
                    UpdateIsCheckedBasedOnChildNodes(child);
                }
                // Breaking here leaves child on the last ancestor reached, the one with no
                // ParentNode, which the update below starts from.
                if (parentNode.ParentNode == null)
                {
                    break;
                }
                parentNode = parentNode.ParentNode;
            } while (parentNode != null);
            // Descendant states are refreshed from that topmost ancestor, covering the whole
            // branch that holds childNode.
            if (canUpdateCheckedItems)
            {
                if (isChecked == true)
                {
                    child.UpdateAllDescendantNodesIsChecked(this, child, false, true);
                }
                else
                {
                    child.UpdateAllDescendantNodesIsChecked(this, child, false);
                }
            }
            SuspendPropertyChangeProcess = false;
        }

        internal void UpdateIsCheckedBasedOnChildNodes(TreeViewNode treeViewNode)
        {
            if (treeViewNode.ChildNodes == null || treeViewNode.ChildNodes.Count == 0)
            {
                return;
            }
            bool? isChecked = null;
            var enabledNodes = treeViewNode.ChildNodes.Where(x => x.IsInteractive == true && x.IsEnabled == true && x.IsVisible == true);
            // Only visible, interactive, enabled children count. For such children true, true,
            // false: 2 checked and 1 unchecked against 3 in all, so neither test holds and the
            // parent gets null.
            if (enabledNodes.Count(x => x.IsChecked == true) == enabledNodes.Count())
            {
                isChecked = true;
            }
            else if (enabledNodes.Count(x => x.IsChecked == false) == enabledNodes.Count())
            {
                isChecked = false;
            }
            else
            {
                // Any other mix of children, such as true, null and false, leaves the parent mixed.
                isChecked = null;
            }
            treeViewNode.SetIsChecked(isChecked);
        }

        internal virtual void ProcessIsCheckedOnNodeCollectionChanged(NotifyCollectionChangedAction action, TreeViewNode newNode, TreeViewNode oldNode)
        {
        }

        internal void ChildItemsSourceChanged(TreeViewNode node, int oldChildNodesCount, int newChildNodescount, PropertyChangedEventArgs e)
        {
            // Nothing is raised without a view, for a node whose IsExpanded is null, or when the
            // child count is unchanged; node.ParentNode must be set, since the lines below use it.
            if (treeView == null || node == null || node.IsExpanded == null || newChildNodescount == oldChildNodesCount)
                return;

            // A growing count maps to Add and a shrinking one to Remove, so 2 to 5 children gives
            // Add. The node's position among its siblings is passed as the count, and listeners
            // hear it only while the sibling collection is not suspended.
            NotifyCollectionChangedAction action = newChildNodescount > oldChildNodesCount ? NotifyCollectionChangedAction.Add : NotifyCollectionChangedAction.Remove;
            var eventArgs = new NotifyCollectionChangedEventArgs(action, node.ParentNode);
            node.ParentNode.ChildNodes.RaiseCollectionChanged(node.ParentNode, node.ParentNode.ChildNodes.IndexOf(node), eventArgs);
        }

        internal virtual void Nodes_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e)
        {
            if (treeView != null)
                treeView.Node_CollectionChanged(parentNode, count, e);
        }

        internal void ExpandNodes(int level)
        {
            // Only 0 to 9 is accepted; level 0 starts the walk at depth 0 and any other value at
            // depth 1.
            if (!(level >= 0 && level < 10))
            {
                throw new ArgumentException("Expansion level should be between 0 and 9", "level");
            }

            if (level == 0)
            {
                ExpandNodes(Nodes, 0);
            }
            else
            {
                ExpandNodes(Nodes, 1);
            }
        }

        internal void ExpandNodes(TreeViewNodeCollection nodes, int level)
        {
            // Non-interactive nodes and nodes whose IsExpanded is null are skipped with their
            // subtrees. Expanded nodes do not use up depth: their children are walked at the same
            // level. Starting at 1, collapsed nodes at depths 1 to 8 are expanded and walked, and
            // one reached at 9 is expanded without visiting its children.
            foreach (TreeViewNode node in nodes)
            {
                if (node.IsInteractive)
                {
                    if (node.IsExpanded.IsNotNullAndFalse())
                    {
                        if (level < 9)
                        {
                            // Expanding before the walk lets the IsExpanded change be handled
                            // before ChildNodes is read.
                            node.IsExpanded = true;
                            // The ++level here and the level-- after it keep the same depth for
                            // the next sibling.
                            ExpandNodes(node.ChildNodes, ++level);
                            level--;
                        }
                        else
                        {
                            node.IsExpanded = true;
                        }
                    }
                    else
                    {
                        if (node.IsExpanded.IsNotNullAndTrue())
                        {
                            ExpandNodes(node.ChildNodes, level);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collapse up to the specified level.
        /// </summary>
        /// <param name="level">Collapse up to the specified level.</param>
        internal void CollapseNodes(int level)
        {
            // Accepts 0 to 9; level 0 starts at depth 0 and any other value at depth 1, as in
            // ExpandNodes.
            if (!(level >= 0 && level < 10))
            {
                throw new ArgumentException("Collapse level should be between 0 and 9", "level");
            }

            if (level == 0)
            {
                CollapseNodes(Nodes, 0);
            }
            else
            {
                CollapseNodes(Nodes, 1);
            }
        }

        /// <summary>
        /// Collapse up to the specified level.
        /// </summary>
        /// <param name="level">Collapse up to the specified level.</param>
        /// <param name="nodes">Nodes that are need to collapse.</param>
        internal void CollapseNodes(TreeViewNodeCollection nodes, int level)
        {
            // Children are collapsed before their parent. A collapsed node is still walked at the
            // same depth, so expanded nodes beneath it are collapsed too; a node whose IsExpanded
            // is null is skipped.
            foreach (TreeViewNode node in nodes)
            {
                if (node.IsInteractive)
                {
                    if (node.IsExpanded.IsNotNullAndTrue())
                    {
                        if (level < 9)
                        {
                            CollapseNodes(node.ChildNodes, ++level);
                            node.IsExpanded = false;
                            level--;
                        }
                        else
                        {
                            node.IsExpanded = false;
                        }
                    }
                    else
                    {
                        if (node.IsExpanded.IsNotNullAndFalse())
                        {
                            CollapseNodes(node.ChildNodes, level);
                        }
                    }
                }
            }
        }

        internal void RequestTreeItems(TreeViewNodeCollection nodes)
        {
            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    RequestTreeItems(node);
                }
            }
        }

        internal void RequestTreeItems(TreeViewNode treeNode)
        {
            // Only a node that reports children but has none loaded sends a request; the request
            // carries the node's ChildItems to the virtual RequestTreeItems, which does nothing in
            // this class.
            if (treeNode != null && treeNode.ChildNodes.Count == 0 && treeNode.HasChildNodes == true)
            {
                TreeViewRequestTreeItemsEventArgs nodeDetails = new TreeViewRequestTreeItemsEventArgs(treeNode, treeNode.Item, true) { ChildItems = treeNode.ChildItems };

                RequestTreeItems(nodeDetails);
            }
        }

        /// <summary> 
        /// Populates the tree with the entire <see cref="TreeViewNode"/> collection.
        /// </summary>
        internal void PopulateTree()
        {
            // The flag covers the whole pass, so property changes raised while loading skip the
            // expansion and check handling of Nodes_PropertyChanged in this class.
            SuspendPropertyChangeProcess = true;
            if (this.Nodes != null && this.Nodes.Count > 0)
            {
                TreeViewNode treeNode;
                treeNode = Nodes[0];
                // The first descendant update starts from the first top-level node.
                treeNode.UpdateAllDescendantNodesIsChecked(this, treeNode, false);
                for (int i = 0; i < Nodes.Count; i++)
                {
                    treeNode = Nodes[i];
                    PopulateTreeOnExpanded(treeNode);
                    if (treeNode != null && treeNode.IsExpanded.IsNotNullAndTrue())
                    {
                        // Expanded top-level nodes get a second pass with the async-loading flag
                        // after their children are populated.
                        treeNode.UpdateAllDescendantNodesIsChecked(this, treeNode, false, Nodes_isCheckedUpdateonAsyncLoading: true);
                    }
                }
            }
            SuspendPropertyChangeProcess = false;
        }

        internal virtual void RequestTreeItems(TreeViewRequestTreeItemsEventArgs e)
        {

        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Ensures that the Source and CellViewTemplate have been set or initialized so that data can be displayed to the view layer.
        /// </summary>
        protected internal virtual void EnsureInitialized()
        {
            PopulateTree();
        }

        /// <summary>
        /// Adds a node for each item at the end of nodes, one level below parentNode; the
        /// collection links each node to its owner.
        /// </summary>
        protected internal virtual void CreateTreeNodes(IEnumerable items, TreeViewNodeCollection nodes, bool isExpanded, TreeViewNode parentNode = null)
        {
            if (items == null || nodes == null)
                return;
            foreach (var item in items)
            {
                var node = CreateTreeNode(item, isExpanded, parentNode);
                // Index continues from the current count: with 3 nodes present and 2 items, the
                // new nodes get 3 and 4. Index is set before Add.
                node.Index = nodes.Count;
                nodes.Add(node);
            }
        }

        /// <summary>
        /// Disposes the class.
        /// </summary>
        /// <param name="isDisposing">Specifies whether the object is currently on dispose process or not.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // Only a call with true detaches; false changes nothing here.
                this.DetachTreeView();
            }
        }

        #region Private Methods

        private void UnWireEvents()
        {
            if (this.Nodes != null)
            {
                this.Nodes.NodeCollectionChanged -= Nodes_CollectionChanged;
                this.Nodes.NodePropertyChanged -= Nodes_PropertyChanged;
            }
        }

        #endregion

        #endregion
    }
}
