using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Syncfusion.XForms.TreeView;
using UIKit;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// The row's place, data and state.
    /// </summary>
    public partial class TreeViewItemInfoBase
    {
        internal TreeNodeView OwningView
        {
            get { return TreeNodeView; }
            set { TreeNodeView = value; }
        }

        /// <summary>
        /// Gets this item info as the container view's info.
        /// </summary>
        internal TreeViewItemInfo TreeViewItemInfo
        {
            get { return this as TreeViewItemInfo; }
        }

        /// <summary>
        /// Gets or sets what the row shows: the node's view model, or the expander identifier.
        /// </summary>
        internal object CurrentItem { get; set; }

        internal int RowIndex
        {
            get { return ItemIndex; }
        }

        internal double Top { get; set; }

        internal double Height { get; set; }

        internal CGPoint TouchPoint { get; set; }

        internal UIColor BackgroundColor { get; set; }

        internal UIColor TextColor { get; set; }

        internal bool NeedToAnimate { get; set; }

        internal bool isExpanding;

        /// <summary>
        /// Gets the rows of the descendants that the last expand or collapse showed or hid.
        /// </summary>
        internal List<TreeViewItemInfo> ExpandedNodes { get; } = new List<TreeViewItemInfo>();

        internal bool HasChildNodes
        {
            get { return Node != null && (Node.HasChildNodes || Node.ChildNodes.Count > 0); }
        }

        internal bool IsSelected
        {
            get { return Node != null && Node.IsSelected; }
        }

        internal bool IsCurrent
        {
            get { return TreeView?.SelectionController?.CurrentSelectedItem != null && TreeView.SelectionController.CurrentSelectedItem == (Node?.Content ?? Node); }
        }

        internal Xamarin.Forms.DataTemplate ExpanderTemplate
        {
            get { return TreeView?.ExpanderTemplate; }
        }

        internal Xamarin.Forms.DataTemplate ContentViewTemplate
        {
            get { return TreeView?.ItemTemplate; }
        }

        public double CalculateHeight()
        {
            return Height;
        }
    }
}
