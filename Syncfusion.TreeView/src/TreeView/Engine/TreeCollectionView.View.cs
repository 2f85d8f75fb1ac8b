namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;

    /// <summary>
    /// What a platform tree view reads from its collection view: the rows it shows, one a visible
    /// node, and the changes to them.
    /// </summary>
    internal partial class TreeCollectionView
    {
        #region Properties

        /// <summary>
        /// Gets a value whether a tree view has been attached to this view.
        /// </summary>
        internal bool IsAttached { get; private set; }

        /// <summary>
        /// Gets the top-level nodes, whose visible nodes the tree view shows.
        /// </summary>
        internal TreeViewNodeCollection TreeViewNodes
        {
            get { return Nodes; }
        }

        /// <summary>
        /// Gets the rows: one line a visible node, each telling its parent's row.
        /// </summary>
        internal List<RowContent> ParentRowContent
        {
            get
            {
                var nodes = Nodes.VisibleNodesCollection;
                return nodes.Select((node, i) => new RowContent(i, node.ParentNode is TopLevelNode || node.ParentNode == null ? -1 : nodes.IndexOf(node.ParentNode))).ToList();
            }
        }

        internal int RowCount
        {
            get { return Nodes.VisibleNodesCollection.Count; }
        }

        internal int ColumnCount
        {
            get { return 1; }
        }

        internal int FirstVisibleRow
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets or sets the row that scrolling starts from.
        /// </summary>
        internal int ScrollFromIndex { get; set; }

        internal int ScrollByIndex
        {
            get { return ScrollFromIndex; }
        }

        /// <summary>
        /// Gets a value whether the last node of the tree is shown.
        /// </summary>
        internal bool IsLastNodeVisible
        {
            get
            {
                var last = Nodes.LastOrDefault();
                while (last != null && last.IsExpanded && last.ChildNodes.Count > 0)
                    last = last.ChildNodes.Last();
                return last != null && Nodes.VisibleNodesCollection.Contains(last);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the visible nodes change through this view.
        /// </summary>
        internal event NotifyCollectionChangedEventHandler TreeViewNodeCollectionChanged;

        #endregion

        #region Methods

        internal void Attach()
        {
            IsAttached = true;
        }

        /// <summary>
        /// Builds the view's nodes from the given unbound nodes, at the top level.
        /// </summary>
        internal void AddNodes(int level, TreeViewNodeCollection nodes)
        {
            if (nodes != Nodes)
                Nodes = nodes;
            InitiateRootLevelNodes(level);
        }

        /// <summary>
        /// Builds the view's nodes from its bound source.
        /// </summary>
        internal void SetSourceObjectCore(object source)
        {
            InitiateRootLevelNodes(0);
        }

        /// <summary>
        /// Builds the top-level nodes and loads the children of the expanded ones.
        /// </summary>
        internal void InitiateRootLevelNodes(int level)
        {
            EnsureInitialized();
            OnTreeViewNodeCollectionChanged();
        }

        /// <summary>
        /// Expands or collapses the node; an expanded node loads its children first.
        /// </summary>
        internal void SetExpandedState(TreeViewNode node, bool isExpanded)
        {
            if (node.IsExpanded == isExpanded)
                return;
            node.IsExpanded = isExpanded;
            PopulateTreeOnExpanded(node);
            OnTreeViewNodeCollectionChanged();
        }

        /// <summary>
        /// Gets the row index of the node, or -1 when it is not shown.
        /// </summary>
        internal int GetTreeNodeIndex(TreeViewNode node)
        {
            return Nodes.VisibleNodesCollection.IndexOf(node);
        }

        /// <summary>
        /// Gets the row index of the node whose content is the data object, or -1.
        /// </summary>
        internal int GetTreeNodeIndex(object dataObject)
        {
            return Nodes.VisibleNodesCollection.FindIndex(node => Equals(node.Content, dataObject));
        }

        private void OnTreeViewNodeCollectionChanged()
        {
            TreeViewNodeCollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion
    }

    /// <summary>
    /// A row of the tree: its index and the index of its parent's row (-1 at the top level).
    /// </summary>
    internal class RowContent
    {
        internal RowContent(int rowIndex, int childIndex)
        {
            RowIndex = rowIndex;
            ChildIndex = childIndex;
        }

        internal int RowIndex { get; }

        internal int ChildIndex { get; }
    }

    /// <summary>
    /// The nodes shown and the state the platform tree view keeps on them.
    /// </summary>
    public partial class TreeViewNodeCollection
    {
        /// <summary>
        /// Gets a value whether nodes are being added or removed in bulk.
        /// </summary>
        internal static bool IsAddingandRemovingNodes;

        /// <summary>
        /// Gets or sets the descriptors that name the children of each item type.
        /// </summary>
        internal HierarchyPropertyDescriptors HierarchyPropertyDescriptors { get; set; }

        /// <summary>
        /// Gets the visible nodes in the order shown: each node, then the visible nodes below it
        /// while it is expanded.
        /// </summary>
        internal List<TreeViewNode> VisibleNodesCollection
        {
            get
            {
                var nodes = new List<TreeViewNode>();
                var enumerator = new TreeNodesEnumerator(this);
                while (enumerator.MoveNext())
                    nodes.Add(enumerator.Current);
                return nodes;
            }
        }

        /// <summary>
        /// Marks the nodes whose content, or the node itself, is among the selected items.
        /// </summary>
        internal void ApplySelectionState(IList<object> selectedItems)
        {
            foreach (var node in this)
            {
                node.IsSelected = selectedItems.Contains(node.Content ?? node);
                node.ChildNodes.ApplySelectionState(selectedItems);
            }
        }
    }

    public partial class TreeViewNode
    {
        /// <summary>
        /// Gets or sets a value whether the node's row is being pressed.
        /// </summary>
        internal bool IsPressed { get; set; }
    }
}
