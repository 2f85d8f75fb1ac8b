/*
 * Holds the per-item state that links a tree node to its row view, node view, cell, effects view
 * and tree view, and several setters have side effects. Setting ViewType to 1 marks the item
 * dirty, which adds it to the adapter's Virtualizing DirtyList and drops its index from the
 * dynamic content view manager. Setting ItemIndex to -1 removes the item from the adapter's view
 * pool and detaches the shared node view, and any change of index resets the effects view
 * animation. Dispose recycles or disposes the row's subviews and releases the tree view reference.
 * TreeViewItemInfo is an empty subclass.
 */
using Foundation;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.iOS.TreeView;
using Syncfusion.TreeView.Engine;
using Syncfusion.XForms.TreeView;
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using System.Runtime;
using System.Runtime.CompilerServices;
using Syncfusion.XForms.iOS.EffectsView;
using CoreGraphics;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// Specifies the base class for Container in <see cref="Syncfusion.iOS.TreeView.SolnoDor" /> control.
    /// </summary>
    [Foundation.Preserve(AllMembers = true)]
    public partial class TreeViewItemInfoBase : ITreeItemView, IDisposable
    {
        #region Fields

        /// <summary>
        /// Set internally. ClipTreeViewItem redraws the selected background while this is true.
        /// </summary>
        private bool isSelecteditem = false;

        public bool IsSelectedItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isSelecteditem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set
            {
                isSelecteditem = value;
            }
        }

        private int itemIndex;


        /// <summary>
        /// Get the corresponding node of the <see cref="TreeViewItemInfoBase"/>.
        /// </summary>
        public TreeViewNode Node { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] internal set; }

        /// <summary>
        /// Get the corresponding <see cref="SolnoDor"/> of the <see cref="TreeViewItemInfoBase"/>.
        /// </summary>
        public SolnoDor TreeView
        {[MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            internal set;
        }

        /// <summary>
        /// Get Corresponding element for the <see cref="TreeViewItemInfoBase"/>.
        /// </summary>
        public TreeViewItem Element { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]internal set; }

        /// <summary>
        /// Starts true, so the first UpdateNodeItem for a new item builds its node view.
        /// </summary>
        private bool needToReloadNodeView = true;

        internal bool NeedToReloadNodeView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.needToReloadNodeView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.needToReloadNodeView = value;
            }
        }

        private bool needToReloadExpanderView;

        internal bool NeedToReloadExpanderView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.needToReloadExpanderView = value;
            }
        }

        private bool needToReloadContentView;

        internal bool NeedToReloadContentView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.needToReloadContentView = value;
            }
        }

        /// <summary>
        /// The cell that Dispose installs as the adapter's NativeView while it recycles subviews.
        /// </summary>
        private UICollectionViewCell viewHolder;

        internal UICollectionViewCell ViewHolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.viewHolder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.viewHolder = value;
            }
        }

        private int viewType;

        internal int ViewType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.viewType = value;
                // For example, 1 sets IsDirty to true and 0 sets it to false.
                this.IsDirty = this.viewType == 1;
            }
        }

        private bool isDirty;

        internal bool IsDirty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isDirty;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isDirty = value;
                // Only true has side effects. Each true assignment calls DirtyList.Add and removes
                // ItemIndex from the dynamic content view manager, while false changes only the
                // field. With no tree view set, the null-conditional skips both.
                if (value)
                {
                    this.TreeView?.TreeViewAdapter.Virtualizing.DirtyList.Add(this);
                    if (this.TreeView?.DynamicContentViewManager != null)
                        this.TreeView.DynamicContentViewManager.RemoveExpandedNodeByIndex(this.ItemIndex);
                }
            }
        }

        private bool isEnsured;

        internal bool IsEnsured
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isEnsured;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isEnsured = value;
            }
        }

        private ItemType itemType;

        internal ItemType ItemType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.itemType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.itemType = value;
            }
        }

        internal int ItemIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.itemIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The old index is kept so the effects view can be reset against the row the item
                // left.
                int oldValue = this.itemIndex;
                this.itemIndex = value;
                // -1 means the item left the view. It leaves ItemInfoViewPool, and the adapter's
                // shared TreeNodeView loses its item info, whichever item it held.
                if (value == -1 && this.TreeView != null)
                {
                    this.TreeView.TreeViewAdapter.ItemInfoViewPool.Remove(this);
                    TreeNodeView treeNodeView = this.TreeView.TreeViewAdapter.TreeNodeView as TreeNodeView;
                    if (treeNodeView != null)
                        treeNodeView.TreeViewItemInfo = null;
                }

                //To reset effects view for items while its index gets changed (While removing items from view port).
                if (this.EffectsView != null && this.TreeView != null && oldValue > -1 && oldValue != this.itemIndex && oldValue < this.TreeView.TreeViewAdapter.RowCount)
                {
                    // The effects view is reset only while the item still has its tree view.
                    this.EffectsView.ResetAnimation(this.TreeView.TreeViewAdapter[oldValue]);
                }
            }
        }

        private TreeNodeView nativeTreeNodeView;

        internal TreeNodeView TreeNodeView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.nativeTreeNodeView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.nativeTreeNodeView = value;
            }
        }

        private AnimationType animationType;

        internal AnimationType AnimationType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.animationType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.animationType = value;
                // Changing the animation type resets the effects view against this item's element.
                if (this.EffectsView != null)
                    this.EffectsView.ResetAnimation(this.Element);
            }
        }

        private SfEffectsViewRenderer effectsView;

        internal SfEffectsViewRenderer EffectsView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.effectsView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.effectsView = value;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases the resources used by the <see cref="TreeViewItemInfoBase"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        /// <summary>
        /// Method to update the accessibility properties
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateAutomation()
        {
            // Values are copied only while the tree view is not disposed. Empty label, value or
            // hint strings leave the element's existing value, and the traits are always replaced.
            if(TreeView!=null && Element!=null && !TreeView.IsDisposed)
            {
                Element.IsAccessibilityElement = TreeView.IsAccessibilityElement;
                if (!string.IsNullOrEmpty(TreeView.AccessibilityLabel))
                    Element.AccessibilityLabel = TreeView.AccessibilityLabel;
                if (!string.IsNullOrEmpty(TreeView.AccessibilityValue))
                    Element.AccessibilityValue = TreeView.AccessibilityValue;
                if (!string.IsNullOrEmpty(TreeView.AccessibilityHint))
                    Element.AccessibilityHint = TreeView.AccessibilityHint;
                Element.AccessibilityTraits = UIAccessibilityTrait.StartsMediaSession;
            }
        }

        #region Internal Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InvalidateEffectsView()
        {
            if (EffectsView != null)
            {
                // The layout uses the current AnimationType.
                this.effectsView.UpdateEffectsLayout(this.Element, AnimationType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InvalidateSelectedItemView()
        {
            // The background is drawn only for a selected node, and only while
            // CellSelectedDisabled is false.
            if (this.Node.IsSelected && !this.TreeView.TreeViewAdapter.CellSelectedDisabled)
            {
                this.TreeView.ItemGenerator.DrawSelectedBackground(this, this.ItemIndex);
            }
        }

        /// <summary>
        /// The body is empty, so raising this handler does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EffectsView_AnimationCompleted(object sender, EventArgs e)
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// This method will be called when a specific node is disposed.
        /// </summary>
        /// <param name="isDisposing">True means it is called from dispose.False means it is called from the deconstructor(~).</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool isDisposing)
        {
            // When Element has subviews, TreeView must still be set, because its adapter disposes
            // or recycles them.
            if (isDisposing && this.Element != null)
            {
                if (this.Element.Subviews.Length > 0)
                {
                    // If the adapter had no NativeView, the subviews are disposed. Otherwise they
                    // are recycled with this item's ViewHolder set as the adapter's NativeView.
                    // Either way, NativeView ends as null.
                    bool isNativeView = this.TreeView.TreeViewAdapter.NativeView == null;
                    this.TreeView.TreeViewAdapter.NativeView = this.ViewHolder;

                    foreach (var view in this.Element.Subviews)
                    {
                        if (isNativeView)
                        {
                            if (view is IDisposable)
                            {
                                (view as IDisposable).Dispose();
                            }
                        }
                        else
                            this.TreeView.TreeViewAdapter.RecycleView(view);
                    }

                    this.TreeView.TreeViewAdapter.NativeView = null;
                }

                // TreeView is cleared only on the disposing path with an element. Element itself
                // is kept.
                this.TreeView = null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Specifies the base class for Container View in <see cref="Syncfusion.iOS.TreeView.SolnoDor" /> control.
    /// </summary>
    [Foundation.Preserve(AllMembers = true)]
    public class TreeViewItemInfo : TreeViewItemInfoBase
    {

    }
}
