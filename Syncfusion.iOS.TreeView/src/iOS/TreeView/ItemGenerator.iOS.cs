/*
 * Updates the node view of one tree item when it is bound to a row. UpdateNodeItem points the
 * adapter's shared TreeNodeView at the item and rebuilds the node view only when the item is
 * marked for reload. It records the row as the adapter's current view position when the item is on
 * the current cell's line, reapplies selection layers through a TreeSelectionController, and
 * refreshes the effects view. The generator keeps only a tree view reference, which Dispose
 * clears.
 */
using CoreGraphics;
using Foundation;
using Syncfusion.TreeView.Engine;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.XForms.TreeView;
using System.Runtime;
using System.Runtime.CompilerServices;
using UIKit;
using Xamarin.Forms;
using CoreAnimation;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// This class is a helper class which is used to create or updates the nodeview based on rowindex
    /// </summary>
    partial class ItemGenerator
    {
        #region Fields

        /// <summary>
        /// Set by the constructor and cleared by Dispose. UpdateNodeItem dereferences it, so it
        /// must not be called after Dispose.
        /// </summary>
        private SolnoDor TreeView;

        #endregion

        #region Contructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemGenerator(SolnoDor treeView)
        {
            this.TreeView = treeView;
        }

        #endregion

        #region public Method

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.TreeView = null;
        }

        #endregion

        #region Internal Method

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateNodeItem(TreeViewItemInfoBase itemInfo, int rowindex, TreeViewNode treeViewnode)
        {
            (this.TreeView.TreeViewAdapter.TreeNodeView as TreeNodeView).TreeViewItemInfo = itemInfo;
            if (itemInfo.NeedToReloadNodeView)
            {
                // Measure-invalidated handlers are attached only for the rebuild of an item
                // already marked as ensured. The flag is captured here because it is reset before
                // UpdateNodeView runs.
                bool isEnsured = itemInfo.IsEnsured;
                if (isEnsured)
                {
                    (this.TreeView.TreeViewAdapter.TreeNodeView as TreeNodeView).WireMeasureInvalidateEvent();
                    itemInfo.IsEnsured = false;
                }
                UpdateNodeView(itemInfo, treeViewnode);
                // The handlers are unwired only when the ensured mark was set before the
                // rebuild.
                if (isEnsured)
                {
                    (this.TreeView.TreeViewAdapter.TreeNodeView as TreeNodeView).UnWireMeasureInvalidateEvent();
                }
                // The background is updated after the rebuild, so it applies to the new node view.
                this.TreeView.TreeViewAdapter.BackgroundManager.UpdateItemBackground(itemInfo);
                // Clearing the flag makes later calls for the same item skip the rebuild until
                // something sets it again.
                itemInfo.NeedToReloadNodeView = false;
            }

            // When this item is on the current cell's line, its row is stored as
            // currentViewPosition. TreeViewItem.ClipTreeViewItem later redraws the selected
            // background for that index and resets the value to -1.
            if (this.TreeView.CurrentCell != null && this.TreeView.CurrentCell.IsValid
                    && itemInfo.RowIndex == this.TreeView.CurrentCell.Position.LineIndex)
            {
                this.TreeView.TreeViewAdapter.currentViewPosition = rowindex;
            }

            //Apply merge layer info
            if(this.TreeView.SelectionController is TreeSelectionController treeSelectionController)
            {
                //Clear selected layer information
                itemInfo.TreeViewItemInfo.Element.InvalidateMergedLayerInfo();

                //To apply multiple selection information
                treeSelectionController.ApplyMergeLayerInfoToMultipleSelectedItem(itemInfo);

                //To apply single selection information
                treeSelectionController.ApplyMergeLayerInfoToSingleSelectedItem(itemInfo);
            }

            // The effects layout is refreshed last, after the background and selection layers are
            // in place.
            if (itemInfo.EffectsView != null)
                itemInfo.InvalidateEffectsView();
        }

        #endregion
    }
}
