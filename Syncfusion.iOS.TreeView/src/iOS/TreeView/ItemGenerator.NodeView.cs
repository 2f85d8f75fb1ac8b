using Syncfusion.TreeView.Engine;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// Builds a row's node view: its expander and content from the adapter, placed in the row and
    /// made to take touches.
    /// </summary>
    partial class ItemGenerator
    {
        internal void UpdateNodeView(TreeViewItemInfoBase itemInfo, TreeViewNode treeViewNode)
        {
            var adapter = this.TreeView.TreeViewAdapter;
            itemInfo.OwningView?.RemoveFromSuperview();
            adapter.CreateTreeNodeView(itemInfo);
            var treeNodeView = itemInfo.OwningView;
            treeNodeView.TreeViewItemInfo = itemInfo;
            itemInfo.Element.AddChild(treeNodeView, 0);
            adapter.RefreshExpanderAndContentView(itemInfo, this.TreeView, this.TreeView.ExpanderTemplate, this.TreeView.ItemTemplate);
            treeNodeView.AddNodeViewGestureRecognizer(itemInfo);
        }

        /// <summary>
        /// Rebuilds every row with the new adapter.
        /// </summary>
        internal void OnAdapterChanged(TreeViewAdapter adapter)
        {
            foreach (var itemInfo in this.TreeView.LayoutManager.ItemInfo)
                itemInfo.NeedToReloadNodeView = true;
        }

        internal void DrawSelectedBackground(TreeViewItemInfoBase itemInfo, int rowIndex)
        {
            itemInfo.OwningView?.UpdateSelectionState(true, false, itemInfo.IsCurrent);
        }
    }
}
