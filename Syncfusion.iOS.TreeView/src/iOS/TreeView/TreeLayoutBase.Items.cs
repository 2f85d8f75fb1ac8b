/*
 * Keeps one item info for each visible node of the tree view, in row order, and the row views
 * built for them. The generator rebuilds that list from the visible nodes, reusing the infos of
 * nodes that stay visible and removing the row views of the rest. It then gives every row its
 * index and a top that stacks rows at one fixed item height. GetOrCreateItem builds a row view
 * only on demand and records it in ItemContainerTable by node. A node change either refreshes the
 * whole container (expansion) or marks that node's row for reload and lays it out again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.TreeView.Engine;
using Syncfusion.XForms.TreeView;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// The rows the layout keeps, one item info a visible node, and the state of its last pass.
    /// </summary>
    internal abstract partial class LayoutBase
    {
        #region Fields

        /// <summary>
        /// Static, so every layout instance reads and writes this one flag.
        /// </summary>
        internal static bool IsLayoutDirty;

        /// <summary>
        /// Set by the touch handler to the touched row's node view when a touch starts.
        /// </summary>
        internal TreeNodeView lastTouchedView;

        private ItemContainerGenerator itemContainerGenerator;

        #endregion

        #region Properties

        internal bool IsLayoutInitialized { get; set; }

        /// <summary>
        /// Set true by the touch handler on a long press, and false again on touch up or cancel.
        /// </summary>
        internal bool LongPressFired { get; set; }

        /// <summary>
        /// Gets the item infos of the rows, in row order.
        /// </summary>
        internal List<TreeViewItemInfoBase> ItemInfo { get; } = new List<TreeViewItemInfoBase>();

        /// <summary>
        /// Filled by CollapseDescendants with the rows of collapsed descendants.
        /// </summary>
        internal List<TreeViewItemInfo> VisibleLinesAnimationInProgress { get; } = new List<TreeViewItemInfo>();

        internal TreeViewExpanderIdentifier ExpanderIndentifier { get; } = new TreeViewExpanderIdentifier();

        /// <summary>
        /// Maps each node to its row view. GetOrCreateItem writes entries, and GenerateItems
        /// removes the entries of nodes that are no longer visible.
        /// </summary>
        internal Dictionary<TreeViewNode, TreeViewItem> ItemContainerTable { get; } = new Dictionary<TreeViewNode, TreeViewItem>();

        internal VisibleLinesCollection VisibleLinesCollection { get; set; } = new VisibleLinesCollection();

        /// <summary>
        /// UpdateScrollBar uses this as the scrollable content height.
        /// </summary>
        internal double VisibleFooterMargin { get; set; }

        internal double LastVisibleLineTop { get; set; }

        internal SolnoDor Element
        {
            get { return this.treeView; }
        }

        internal TreeViewAdapter TreeViewAdapter
        {
            get { return this.treeView.TreeViewAdapter; }
        }

        internal TreeNodeContainer ScrollViewer
        {
            get { return this.treeView.TreeNodeContainer; }
        }

        internal ItemContainerGenerator ItemContainerGenerator
        {
            // Created on first access, so each layout has one generator that is bound to it.
            get { return itemContainerGenerator ?? (itemContainerGenerator = new ItemContainerGenerator(this)); }
        }

        internal ItemContainerGenerator RowGenerator
        {
            get { return ItemContainerGenerator; }
        }

        #endregion

        #region Methods

        internal abstract void ArrangeItems(Size size);

        /// <summary>
        /// Gets the row view of the item info, creating it when the row has none yet.
        /// </summary>
        internal TreeViewItem GetOrCreateItem(TreeViewAdapter adapter, TreeViewItemInfoBase itemInfo)
        {
            // A row view is built only once. Later calls reuse it, so its gesture recognizers are
            // added only once.
            if (itemInfo.Element == null)
            {
                var treeViewItem = new TreeViewItem();
                treeViewItem.TreeViewItemInfo = itemInfo;
                itemInfo.Element = treeViewItem;
                treeViewItem.AddGestureRecognizers();
            }
            // The entry is written on every call. The indexer overwrites, so asking again for the
            // same node never throws.
            ItemContainerTable[itemInfo.Node] = itemInfo.Element;
            return itemInfo.Element;
        }

        internal void InvalidateMeasureInfo()
        {
            IsLayoutInitialized = false;
        }

        /// <summary>
        /// Marks the rows of the collapsed descendants for their animation.
        /// </summary>
        internal void CollapseDescendants(List<TreeViewItemInfo> descendants)
        {
            VisibleLinesAnimationInProgress.AddRange(descendants);
        }

        internal void UpdateScrollBar()
        {
            // The width follows the tree view's bounds and the height is the last
            // VisibleFooterMargin, so the scroll range lags until that margin is set.
            this.treeView.TreeNodeContainer.ContentSize = new CoreGraphics.CGSize(this.treeView.Bounds.Width, VisibleFooterMargin);
        }

        internal void ResetTreeViewItems(object data)
        {
            var itemInfo = GetItemInfo(data);
            // Data that has no item info is ignored.
            if (itemInfo != null)
                RefreshTreeViewItem(data, itemInfo);
        }

        /// <summary>
        /// Shows a changed node again when its row is shown.
        /// </summary>
        internal void OnNodePropertyChanged(TreeViewNode node, PropertyChangedEventArgs e)
        {
            // Expanding or collapsing changes which nodes are visible, so the whole container is
            // refreshed instead of one row. The return skips the per-row path.
            if (e.PropertyName == nameof(TreeViewNode.IsExpanded))
            {
                this.treeView.RefreshTreeNodeContainer();
                return;
            }
            // This is a linear search. A node with no row, such as one hidden under a collapsed
            // parent, changes nothing here.
            var itemInfo = ItemInfo.FirstOrDefault(info => info.Node == node);
            if (itemInfo != null)
            {
                itemInfo.NeedToReloadNodeView = true;
                RefreshTreeViewItem(itemInfo.CurrentItem, itemInfo);
            }
        }

        #endregion
    }

    /// <summary>
    /// Generates the item infos of the layout from the tree view's visible nodes and keeps their
    /// row views up to date.
    /// </summary>
    internal class ItemContainerGenerator
    {
        private readonly LayoutBase layout;

        internal ItemContainerGenerator(LayoutBase layout)
        {
            this.layout = layout;
        }

        internal ItemContainerGenerator DefaultGenerator
        {
            get { return this; }
        }

        internal List<TreeViewItem> AvailableContainers { get; } = new List<TreeViewItem>();

        internal List<TreeViewItemInfoBase> Items
        {
            get { return layout.ItemInfo; }
        }

        /// <summary>
        /// Makes one item info a visible node, in the order shown, keeping the infos of nodes that
        /// stay visible and dropping the rows of the others.
        /// </summary>
        internal void GenerateItems()
        {
            var treeView = layout.Element;
            // With no view or no node collection, the list is empty, so every existing row is
            // dropped below.
            var visibleNodes = treeView.View?.TreeViewNodes?.VisibleNodesCollection ?? new List<TreeViewNode>();
            // Infos without a node are left out of the dictionary. Two infos with the same node
            // would make ToDictionary throw.
            var old = layout.ItemInfo.Where(info => info.Node != null).ToDictionary(info => info.Node);
            layout.ItemInfo.Clear();
            foreach (var node in visibleNodes)
            {
                if (!old.TryGetValue(node, out var itemInfo))
                {
                    itemInfo = new TreeViewItemInfo { TreeView = treeView, Node = node, CurrentItem = new TreeNodeViewModel(node) };
                }
                // Removing reused nodes leaves only the infos of nodes that are no longer visible.
                old.Remove(node);
                // Root nodes (indent level 0) become ChildNode, and every deeper level becomes
                // SubChildNode.
                itemInfo.ItemType = treeView.GetIndentLevel(node) == 0 ? ItemType.ChildNode : ItemType.SubChildNode;
                layout.ItemInfo.Add(itemInfo);
            }
            foreach (var itemInfo in old.Values)
            {
                // Dropped rows leave both the table and their superview, so they stop showing.
                layout.ItemContainerTable.Remove(itemInfo.Node);
                itemInfo.Element?.RemoveFromSuperview();
            }
            // Indices and tops are recomputed because rows may have been inserted or removed.
            RefreshAllItems();
        }

        /// <summary>
        /// Gives each item info its row index and its place.
        /// </summary>
        internal void RefreshAllItems()
        {
            // Every row gets the same height. For example, with a height of 40, row 3 has its top
            // at 120.
            var height = layout.Element.ItemSize.Height;
            for (int i = 0; i < layout.ItemInfo.Count; i++)
            {
                var itemInfo = layout.ItemInfo[i];
                itemInfo.ItemIndex = i;
                itemInfo.Top = i * height;
                itemInfo.Height = height;
            }
        }

        internal void RefreshItem(object itemData, TreeViewItemInfoBase itemInfo)
        {
            // Only row views that are currently in a superview are laid out again.
            if (itemInfo?.Element != null && itemInfo.Element.Superview != null)
                layout.TreeViewAdapter.LayoutTreeViewItem(itemInfo.Element);
        }

        internal void RefreshRange(int itemIndex)
        {
            // A negative index refreshes every row; otherwise only rows from that index to the end
            // are refreshed. ToList works on a snapshot of the matching rows.
            foreach (var itemInfo in layout.ItemInfo.Where(info => itemIndex < 0 || info.ItemIndex >= itemIndex).ToList())
                RefreshItem(itemInfo.CurrentItem, itemInfo);
        }

        /// <summary>
        /// Drops the node views of the rows so that they are generated again.
        /// </summary>
        internal void ResetItems(ItemType type)
        {
            foreach (var itemInfo in layout.ItemInfo)
            {
                // The node view is removed and its reference cleared, and the reload flag makes
                // the row build a new node view.
                itemInfo.OwningView?.RemoveFromSuperview();
                itemInfo.OwningView = null;
                itemInfo.NeedToReloadNodeView = true;
            }
        }

        internal void ResetExpanderViewItems()
        {
            foreach (var itemInfo in layout.ItemInfo)
                itemInfo.NeedToReloadExpanderView = true;
        }

        internal void ResetContentViewItems()
        {
            foreach (var itemInfo in layout.ItemInfo)
                itemInfo.NeedToReloadContentView = true;
        }

        internal void UpdateSelectedItems()
        {
            foreach (var itemInfo in layout.ItemInfo)
                itemInfo.OwningView?.UpdateSelectionState(itemInfo.IsSelected, false, itemInfo.IsCurrent);
        }

        internal void UpdateEffectsView()
        {
            foreach (var itemInfo in layout.ItemInfo)
                itemInfo.InvalidateEffectsView();
        }

        internal void UpdateTreeViewItemSize(TreeViewItemInfoBase itemInfo)
        {
            // Only the height is reset to the item height. Top stays as it was until
            // RefreshAllItems runs.
            itemInfo.Height = layout.Element.ItemSize.Height;
            RefreshItem(itemInfo.CurrentItem, itemInfo);
        }
    }
}
