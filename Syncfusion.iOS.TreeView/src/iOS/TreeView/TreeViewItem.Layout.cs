using CoreGraphics;
using Syncfusion.TreeView.Engine;
using UIKit;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// The row's placement of its node view and its visual state.
    /// </summary>
    public partial class TreeViewItem
    {
        internal TreeViewItemInfoBase ItemInfo
        {
            get { return this.treeViewItemInfo; }
        }

        internal TreeViewAdapter Adapter
        {
            get { return this.treeViewItemInfo?.TreeView?.TreeViewAdapter; }
        }

        internal TreeNodeView TreeNodeView
        {
            get { return this.treeViewItemInfo?.OwningView; }
        }

        /// <summary>
        /// Gets the view that holds the row's parts.
        /// </summary>
        internal UIView ChildItem
        {
            get { return TreeNodeView; }
        }

        /// <summary>
        /// Makes the whole row take taps, double taps and long presses, beside those its node
        /// view's parts take.
        /// </summary>
        internal void AddGestureRecognizers()
        {
            if (this.tapGestureRecognizer != null)
                return;
            this.tapGestureRecognizer = new UITapGestureRecognizer(this.OnTreeViewItemTapped);
            this.AddGestureRecognizer(this.tapGestureRecognizer);
            this.doubletapGestureRecognizer = new UITapGestureRecognizer(this.OnTreeViewItemDoubleTapped) { NumberOfTapsRequired = 2 };
            this.AddGestureRecognizer(this.doubletapGestureRecognizer);
            this.longPressGestureRecognizer = new UILongPressGestureRecognizer(this.OnTreeViewItemLongPressed);
            this.AddGestureRecognizer(this.longPressGestureRecognizer);
        }

        /// <summary>
        /// Takes the item info on and fills the row for it.
        /// </summary>
        internal void CreateItemContainer(TreeViewAdapter adapter, TreeViewItemInfoBase itemInfo)
        {
            if (this.treeViewItemInfo != itemInfo)
            {
                this.TreeViewItemInfo = itemInfo;
                itemInfo.Element = this;
            }
            adapter.LayoutTreeViewItem(this);
        }

        /// <summary>
        /// Gets the x position of the row's child at the index: the node's level indent, then one
        /// expander width a child.
        /// </summary>
        internal double PositionView(TreeViewNode node, int index)
        {
            var treeView = this.treeViewItemInfo.TreeView;
            return treeView.GetIndentLevel(node) * treeView.IndentWidth + index * treeView.ExpanderViewWidth;
        }

        /// <summary>
        /// Gets the size the node's view takes: the row's width after its indent, and its height.
        /// </summary>
        internal CGRect DesiredRect(TreeViewNode node)
        {
            var x = PositionView(node, 0);
            return new CGRect(x, 0, Frame.Width - x, Frame.Height);
        }

        /// <summary>
        /// Shows the row as pressed, selected or normal.
        /// </summary>
        internal void ChangeVisualState()
        {
            var node = this.treeViewItemInfo?.Node;
            if (node == null)
                return;
            this.BackgroundColor = node.IsPressed ? this.treeViewItemInfo.TreeView.TouchEffectColor : this.treeViewItemInfo.IsSelectedItem ? this.Adapter.HoverEffectColor : null;
        }

        internal void InvalidateMergedLayerInfo()
        {
            if (this.treeViewItemInfo != null)
                this.treeViewItemInfo.IsSelectedItem = false;
        }
    }
}
