using CoreGraphics;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// Takes the touches the rows recognise and hands each finished gesture, with the row and the
    /// part of it that was touched, to the tree view's selection controller.
    /// </summary>
    [Foundation.Preserve(AllMembers = true)]
    internal class TreeViewTouchHandler
    {
        private readonly SolnoDor treeView;

        private TreeViewItemInfoBase itemInfo;

        private bool isExpanderView;

        internal TreeViewTouchHandler(SolnoDor treeView)
        {
            this.treeView = treeView;
        }

        /// <summary>
        /// Gets a value whether a touch is down.
        /// </summary>
        internal bool IsPressed { get; private set; }

        /// <summary>
        /// Records the row and the part of it that the current touch is on.
        /// </summary>
        internal void Target(TreeViewItemInfoBase itemInfo, bool isExpanderView)
        {
            this.itemInfo = itemInfo;
            this.isExpanderView = isExpanderView;
        }

        /// <summary>
        /// Tells whether the view is the row view, or its expander, that the current touch is on.
        /// </summary>
        internal bool WasSelectionPressIndicatorView(TreeNodeView view, bool isExpanderView, CGPoint touchPoint)
        {
            return IsPressed && itemInfo != null && itemInfo.OwningView == view && this.isExpanderView == isExpanderView;
        }

        internal void RaiseTouchStart()
        {
            IsPressed = true;
            if (itemInfo != null)
                treeView.LayoutManager.lastTouchedView = itemInfo.OwningView;
        }

        internal void RaiseTouchTapped()
        {
            Handle(TouchGesture.Tapped);
        }

        internal void RaiseTouchDoubleTapped()
        {
            Handle(TouchGesture.DoubleTapped);
        }

        internal void RaiseTouchLongPressed()
        {
            treeView.LayoutManager.LongPressFired = true;
            Handle(TouchGesture.LongPressed);
        }

        internal void RaiseTouchUp()
        {
            IsPressed = false;
            treeView.LayoutManager.LongPressFired = false;
        }

        internal void RaiseTouchCancelled()
        {
            IsPressed = false;
            treeView.LayoutManager.LongPressFired = false;
        }

        private void Handle(TouchGesture gesture)
        {
            if (itemInfo != null && treeView.SelectionController != null)
                treeView.SelectionController.HandleTouchInteraction(gesture, itemInfo, itemInfo.TouchPoint, isExpanderView);
        }
    }
}
