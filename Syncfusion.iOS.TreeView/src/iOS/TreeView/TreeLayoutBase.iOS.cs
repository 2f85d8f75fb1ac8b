/*
 * Declares the abstract layout base for the native tree view. Derived layouts supply the abstract
 * members, which cover collection changes, item sizing, ensuring visible lines, refreshing,
 * resetting and unloading items, and selection and effects updates. The shared helpers send item
 * updates to the adapter's Virtualizing object and scroll to a stored row index. The tree view
 * reference can only be written, through TreeView, and Dispose clears it, so the helpers must not
 * run after Dispose.
 */
using CoreGraphics;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.TreeView.Engine;
using System.Collections.Specialized;
using System.Runtime;
using System.Runtime.CompilerServices;
using Syncfusion.XForms.TreeView;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>    
    /// The class responsible for layout in <see cref="Syncfusion.iOS.TreeView.SolnoDor"/> control.
    /// </summary>
    [Foundation.Preserve(AllMembers = true)]
    internal abstract partial class LayoutBase
    {
        #region Fields

        /// <summary>
        /// Written only through the TreeView setter. Each helper below dereferences it without a
        /// null check.
        /// </summary>
        private SolnoDor treeView;

        /// <summary>
        /// TreeView that is nested to the <see cref="LayoutBase"/>
        /// </summary>
        internal SolnoDor TreeView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.treeView = value;
            }
        }

        /// <summary>
        /// Row index that ValidateAndScroll passes to GetTreeViewNodeAtIndex. It must name an
        /// existing row when that method runs.
        /// </summary>
        internal int ScrollIndex;

        /// <summary>
        /// Defaults to MakeVisible, which ValidateAndScroll treats as BringIntoView's default
        /// position.
        /// </summary>
        internal Syncfusion.XForms.TreeView.ScrollToPosition ScrollToPosition = Syncfusion.XForms.TreeView.ScrollToPosition.MakeVisible;

        private TreeViewNode nodeInAnimation;

        internal TreeViewNode NodeInAnimation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.nodeInAnimation = value;
            }
        }

        #endregion

        #region Layout Methods

        /// <summary>
        /// Derived layouts implement this and the following abstract members. This one receives the
        /// collection change action with an index and a count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void ProcessCollectionChanged(NotifyCollectionChangedAction action, int index, int count);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void UpdateTreeViewItemSize(TreeViewItemInfoBase itemInfo);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void EnsureItems(VisibleLinesCollection visibleLines);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void AddChildren();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void UpdateRowCount();

        /// <summary>
        /// itemIndex defaults to -1 when no single item is given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void RefreshTreeViewItems(int itemIndex = -1);
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract TreeViewItemInfoBase GetItemInfo(object itemData);
        
        /// <summary>
        /// Returns an item index for a row and reports a child count through the out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract int GetItemIndex(int rowIndex, out int childcount);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void RefreshTreeViewItem(object itemData, TreeViewItemInfoBase itemInfo = null);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void ResetTreeViewItems();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void ResetTreeViewItems(ItemType type, bool needToReload = false);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void ResetExpanderViewItems();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void ResetContentViewItems();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void UnLoadTreeViewItems();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void UpdateSelectedItems();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal abstract void UpdateEffectsView();

        #endregion

        #region Helper methods
        
        /// <summary>
        /// Method to update nodes according to its cooresponding node level
        /// </summary>
        /// <param name="iteminfo">item info parameter</param>
        /// <param name="itemIndex">item index parameter</param>  
        /// <param name="itemType">item type parameter</param>
        /// <param name="itemData">item data parameter</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateTreeViewItem(TreeViewItemInfoBase iteminfo, int itemIndex, ItemType itemType, TreeViewNode itemData)
        {
            // Delegates to the adapter's Virtualizing object, so the tree view and its adapter
            // must be set first.
            treeView.TreeViewAdapter.Virtualizing.UpdateTreeViewItem(iteminfo, itemIndex, itemType, itemData);
        }

        /// <summary>
        /// Scrolls to the stored index without animation or expanding. Make visible keeps the
        /// default position, center and end scroll to that position, and any other value scrolls to the start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ValidateAndScroll()
        {
            // An empty tree has no row to look up, so the method returns before reading
            // ScrollIndex.
            if (this.treeView.TreeViewAdapter.RowCount == 0)
                return;

            // Each branch below passes the node's Content, not the node itself, to BringIntoView.
            var item = this.treeView.TreeViewAdapter.GetTreeViewNodeAtIndex(this.ScrollIndex);
            if(this.ScrollToPosition == Syncfusion.XForms.TreeView.ScrollToPosition.MakeVisible)
                this.treeView.BringIntoView(item.Content, true,false);
            else if (this.ScrollToPosition == Syncfusion.XForms.TreeView.ScrollToPosition.Center)
                this.treeView.BringIntoView(item.Content, true, false, GridCommon.Scroll.ScrollToPosition.Center);
            else if (this.ScrollToPosition == Syncfusion.XForms.TreeView.ScrollToPosition.End)
                this.treeView.BringIntoView(item.Content, true, false, GridCommon.Scroll.ScrollToPosition.End);
            else
                this.treeView.BringIntoView(item.Content, true, false, GridCommon.Scroll.ScrollToPosition.Start);
        }
        #endregion

        #region Dispose method

        /// <summary>
        /// Disposes the resources used by the current instance of <see cref="LayoutBase"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void Dispose()
        {
            // Only the tree view reference is released here. Derived layouts can override Dispose
            // to release their own state.
            this.treeView = null;
        }
        #endregion
    }
}
