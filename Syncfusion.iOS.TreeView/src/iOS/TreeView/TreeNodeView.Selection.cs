using System.Collections.Generic;
using CoreGraphics;
using UIKit;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// The node view's parts beside the expander and the content, and its selection state.
    /// </summary>
    public partial class TreeNodeView
    {
        internal Syncfusion.iOS.Buttons.SfCheckBox CheckBox { get; set; }

        internal UIView Expander
        {
            get { return this.expanderView; }
        }

        /// <summary>
        /// Gets the view that holds the node view.
        /// </summary>
        internal UIView Parent
        {
            get { return this.Superview; }
        }

        /// <summary>
        /// Gets the panel that holds the row's parts: the node view itself.
        /// </summary>
        internal UIView TreeViewItemPanel
        {
            get { return this; }
        }

        internal SelectionBackgroundWrapper SelectionBackgroundView { get; set; }

        internal SelectionBackgroundWrapper SelectionBackgroundWrapper
        {
            get { return SelectionBackgroundView; }
        }

        internal bool IsSelected { get; private set; }

        /// <summary>
        /// Shows the node as selected or not, and its text in the matching colour.
        /// </summary>
        internal void UpdateSelectionState(bool isSelected, bool animate, bool isCurrent)
        {
            IsSelected = isSelected;
            if (SelectionBackgroundView != null)
                SelectionBackgroundView.Hidden = !isSelected;
            if (this.treeViewItemInfo != null)
                UpdateTextColor(isSelected);
        }

        /// <summary>
        /// Shows the row as pressed again, when the row that a touch is still down on is
        /// regenerated.
        /// </summary>
        internal void Touches(HashSet<UITouch> touches, UIEvent evt)
        {
            ShowPressed();
        }

        /// <summary>
        /// Shows the row as pressed again, when the row a long press is still down on is
        /// regenerated.
        /// </summary>
        internal void Touches(HashSet<TouchGesture> gestures, CGPoint position)
        {
            ShowPressed();
        }

        private void ShowPressed()
        {
            if (this.treeViewItemInfo?.Node == null)
                return;
            this.treeViewItemInfo.Node.IsPressed = true;
            this.treeViewItemInfo.Element?.ChangeVisualState();
        }

        /// <summary>
        /// A view takes touches when it is shown and lets the user interact with it.
        /// </summary>
        private static bool IsClickableView(UIView view)
        {
            return view != null && view.UserInteractionEnabled && !view.Hidden;
        }
    }

    /// <summary>
    /// The expander's button.
    /// </summary>
    internal class MaskedButton : UIView
    {
    }

    /// <summary>
    /// Holds the tree view's selection background view behind a node.
    /// </summary>
    internal class SelectionBackgroundWrapper : UIView
    {
        internal SelectionBackgroundWrapper(UIView selectionBackgroundView)
        {
            Hidden = true;
            AddSubview(selectionBackgroundView);
        }
    }
}
