/*
 * Defines the UIView for one tree item row, which hosts the item's child views. Setting
 * TreeViewItemInfo links the view to its item info and marks the item clean by setting ViewType to
 * 0. LayoutSubviews runs ClipTreeViewItem while the item is dirty and then lays out the adapter's
 * node view. ClipTreeViewItem asks the item generator to fill an empty item, collapses a dirty
 * item to zero-size bounds or places each child, and redraws the selected background when needed.
 * Touch handling mirrors TreeNodeView for the whole item, and Dispose releases the recognizers,
 * the item info and the selection view.
 */
using CoreGraphics;
using Foundation;
using Syncfusion.XForms.TreeView;
using System;
using UIKit;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Drawing;

namespace Syncfusion.iOS.TreeView
{
    [Foundation.Preserve(AllMembers = true)]
    public partial class TreeViewItem : UIView
    {
        #region Fields

        /// <summary>
        /// The three recognizer fields are passed to ProcessTreeViewTouchEvents by the matching
        /// handlers and disposed in Dispose.
        /// </summary>
        private UITapGestureRecognizer tapGestureRecognizer = null;

        private UITapGestureRecognizer doubletapGestureRecognizer = null;

        private UILongPressGestureRecognizer longPressGestureRecognizer = null;

        private TreeViewItemInfoBase treeViewItemInfo;

        private UIView selectionView;

        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeViewItem() : base()
        {

        }
        #endregion

        #region ViewMethods

        /// <summary>
        /// Sets the clip bounds of the item.
        /// </summary>
        public Rectangle Clip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An empty rectangle leaves clipping and layer bounds unchanged. Otherwise
                // clipping turns on and the layer bounds take the rectangle as floats, so a
                // nonzero X or Y shifts the part of the content that is shown.
                if (!value.IsEmpty)
                {
                    this.ClipsToBounds = true;
                    this.Layer.Bounds = new RectangleF((float)value.X, (float)value.Y, (float)(value.Width), (float)value.Height);
                }
            }
        }

        /// <summary>
        /// Get and Set property for TreeViewItemInfo.
        /// </summary>
        /// <value>TreeView Item Info.</value>
        public TreeViewItemInfoBase TreeViewItemInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.treeViewItemInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.treeViewItemInfo = value;
                // Setting ViewType to 0 clears IsDirty. The value is dereferenced, so assigning
                // null throws.
                treeViewItemInfo.ViewType = 0;
            }
        }

        internal UIView SelectionView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The previous selection view is removed from its superview. The new one is only
                // stored, not added as a subview here.
                if (this.selectionView != null)
                {
                    this.selectionView.RemoveFromSuperview();
                    this.selectionView = null;
                }
                this.selectionView = value;
            }
        }

        #endregion

        #region LayoutSubviews

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            // Clipping runs only while the item is dirty. The node view is laid out after the base
            // layout on every pass.
            if (this.treeViewItemInfo != null && this.treeViewItemInfo.IsDirty == true)
                ClipTreeViewItem();

            if (this.treeViewItemInfo != null && this.treeViewItemInfo.TreeNodeView != null)
                (this.treeViewItemInfo.TreeNodeView as TreeNodeView).LayoutSubviews();
        }
        #endregion

        #region Override Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AddSubview(UIView view)
        {
            base.AddSubview(view);
            if (this.treeViewItemInfo == null || view == null)
                return;
            // After a subview is added, an item with a real index (not -1) whose effects view has
            // a superview is brought to the front of its own superview.
            if (!this.treeViewItemInfo.ItemIndex.Equals(-1) && this.treeViewItemInfo.EffectsView != null && this.treeViewItemInfo.EffectsView.Superview != null)
            {
                this.Superview.BringSubviewToFront(this);
            }
        }
        #endregion   

        #region Internal methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClipTreeViewItem()
        {
            SolnoDor treeView = this.treeViewItemInfo.TreeView;
            // An item with no child views is filled first through ItemGenerator.UpdateNodeItem,
            // which can rebuild its node view.
            if (treeView.TreeViewAdapter.ItemGenerator != null && this.Subviews.Length == 0)
            {
                treeView.TreeViewAdapter.ItemGenerator.UpdateNodeItem(treeViewItemInfo, treeViewItemInfo.ItemIndex, this.treeViewItemInfo.Node);
            }

            if (this.treeViewItemInfo.IsDirty == true)
            {
                this.ClipsToBounds = true;
                // A dirty item is clipped to zero-size layer bounds at the adapter's hOffset, so
                // none of its content is drawn.
                this.Layer.Bounds = new CGRect(treeView.TreeViewAdapter.hOffset, 0, 0, 0);
            }
            else
            {
                // Child i gets its X from PositionView(node, i) and its size from DesiredRect; for
                // example, the second child uses PositionView(node, 1).
                int i = 0;
                foreach (UIView childView in this.Subviews)
                {
                    childView.Frame = new CGRect(treeViewItemInfo.TreeViewItemInfo.Element.PositionView(treeViewItemInfo.Node, i), 0, treeViewItemInfo.TreeViewItemInfo.Element.DesiredRect(treeViewItemInfo.Node).Width, treeViewItemInfo.TreeViewItemInfo.Element.DesiredRect(treeViewItemInfo.Node).Height);
                    i++;
                }
            }

            // A pending currentViewPosition equal to this item's index, set by UpdateNodeItem for
            // the current cell, causes one selected-background redraw and is reset to -1 so it
            // applies once.
            if (treeView.TreeViewAdapter.currentViewPosition != -1 && treeView.TreeViewAdapter.currentViewPosition == this.treeViewItemInfo.ItemIndex)
            {
                this.treeViewItemInfo.InvalidateSelectedItemView();
                treeView.TreeViewAdapter.currentViewPosition = -1;
            }

            // Selected items redraw their background on every clip, in addition to the one-time
            // redraw above.
            if (this.treeViewItemInfo.IsSelectedItem)
                this.treeViewItemInfo.InvalidateSelectedItemView();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddChild(UIView child, int index = 0)
        {
            // The child is framed before insertion by the same PositionView and DesiredRect rules
            // as ClipTreeViewItem. index serves as both the position slot and the subview order.
            child.Frame = new CGRect(treeViewItemInfo.TreeViewItemInfo.Element.PositionView(treeViewItemInfo.Node, index), 0, treeViewItemInfo.TreeViewItemInfo.Element.DesiredRect(treeViewItemInfo.Node).Width, treeViewItemInfo.TreeViewItemInfo.Element.DesiredRect(treeViewItemInfo.Node).Height);
            this.InsertSubview(child, index);
        }

        #endregion

        #region Dispose

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.Handle != null)
            {
                if (tapGestureRecognizer != null)
                {
                    tapGestureRecognizer.Dispose();
                    tapGestureRecognizer = null;
                }

                if (doubletapGestureRecognizer != null)
                {
                    doubletapGestureRecognizer.Dispose();
                    doubletapGestureRecognizer = null;
                }

                if (longPressGestureRecognizer != null)
                {
                    longPressGestureRecognizer.Dispose();
                    longPressGestureRecognizer = null;
                }

                if (this.treeViewItemInfo != null)
                {
                    // Disposing the item info recycles or disposes this item's subviews and
                    // releases its tree view reference.
                    this.treeViewItemInfo.Dispose();
                    this.treeViewItemInfo = null;
                }

                if (this.selectionView != null && this.selectionView.Handle != null)
                {
                    this.selectionView.RemoveFromSuperview();
                    this.selectionView = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Handling Gesture action
        /// <summary>
        /// To handle tap call back.
        /// </summary>  
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTreeViewItemTapped()
        {
            if (treeViewItemInfo.TreeView == null)
                return;

            if (treeViewItemInfo.TreeView.Touch != null)
            {
                // Each handler passes its own stored recognizer, so the state read later comes
                // from that field.
                this.ProcessTreeViewTouchEvents(touchGesture: TouchGesture.Tapped, gestureRecognizer: this.tapGestureRecognizer);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTreeViewItemLongPressed()
        {
            if (treeViewItemInfo.TreeView == null)
                return;

            if (treeViewItemInfo.TreeView.Touch != null)
            {
                this.ProcessTreeViewTouchEvents(touchGesture: TouchGesture.LongPressed, gestureRecognizer: this.longPressGestureRecognizer);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTreeViewItemDoubleTapped()
        {
            if (treeViewItemInfo.TreeView == null)
                return;

            if (treeViewItemInfo.TreeView.Touch != null)
            {
                this.ProcessTreeViewTouchEvents(touchGesture: TouchGesture.DoubleTapped, gestureRecognizer: this.doubletapGestureRecognizer);
            }
        }
        #endregion

        #region support methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ProcessTreeViewTouchEvents(TouchGesture touchGesture, UIGestureRecognizer gestureRecognizer)
        {
            var treeView = treeViewItemInfo.TreeView;
            // The whole item is always targeted as content, never as the expander.
            treeView.Touch.Target(treeViewItemInfo, false);
            switch (gestureRecognizer.State)
            {
                case UIGestureRecognizerState.Possible:
                    break;
                case UIGestureRecognizerState.Began:
                    this.treeViewItemInfo.Node.IsPressed = true;
                    treeViewItemInfo.TreeViewItemInfo.Element.ChangeVisualState();

                    // Here the whole item's alpha is dimmed while pressed, not a subview's. It is
                    // restored on Ended or Cancelled.
                    if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.Item))
                        this.Alpha = treeViewItemInfo.TreeView.TreeViewAdapter.TransparencyForPressedState;

                    treeView.Touch.RaiseTouchStart();
                    break;
                case UIGestureRecognizerState.Ended:
                    this.treeViewItemInfo.Node.IsPressed = false;

                    if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.Item))
                        this.Alpha = 1f;

                    treeViewItemInfo.TreeViewItemInfo.Element.ChangeVisualState();

                    // As in TreeNodeView, the gesture-specific event comes before TouchUp, and tap
                    // gestures reach this case without a Began.
                    switch (touchGesture)
                    {
                        case TouchGesture.Tapped:
                            treeView.Touch.RaiseTouchTapped();
                            break;
                        case TouchGesture.LongPressed:
                            treeView.Touch.RaiseTouchLongPressed();
                            break;
                        case TouchGesture.DoubleTapped:
                            treeView.Touch.RaiseTouchDoubleTapped();
                            break;
                    }
                    treeView.Touch.RaiseTouchUp();
                    break;
                case UIGestureRecognizerState.Cancelled:
                    this.treeViewItemInfo.Node.IsPressed = false;

                    if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.Item))
                        this.Alpha = 1f;

                    treeViewItemInfo.TreeViewItemInfo.Element.ChangeVisualState();

                    treeView.Touch.RaiseTouchCancelled();
                    break;
                case UIGestureRecognizerState.Failed:
                    break;
            }
        }

        #endregion
    }
}
