using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CoreGraphics;
using Syncfusion.GridCommon.ScrollAxis;
using UIKit;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// Shows the tree view's visible nodes as rows, one line a node.
    /// </summary>
    internal partial class TreeNodesContainerBase
    {
        /// <summary>
        /// Gets the tree view that hosts this container.
        /// </summary>
        internal SolnoDor TreeViewHandler
        {
            get { return this.Superview as SolnoDor; }
        }

        internal CGRect BoundingBox
        {
            get { return this.Frame; }
        }

        /// <summary>
        /// Gets the row views shown.
        /// </summary>
        internal List<UIView> ChildViews
        {
            get { return this.Subviews.ToList(); }
        }

        /// <summary>
        /// Sets the rows' scroll axis up for the row count.
        /// </summary>
        internal void Initialize(int rowCount, int columnCount)
        {
            this.RowHeights = new LineSizeCollection { LineCount = rowCount, DefaultLineSize = this.TreeViewHandler?.ItemSize.Height ?? 0 };
            this.ScrollRows = new ScrollAxisBase(this.RowHeights);
        }

        internal void ScrollByPosition(int rowIndex)
        {
            if (this.TreeViewHandler != null)
                this.ContentOffset = new CGPoint(0, rowIndex * this.TreeViewHandler.ItemSize.Height);
        }

        /// <summary>
        /// Generates the rows of the visible nodes, gives each its line and lays them out.
        /// </summary>
        internal void ShowTreeNodes()
        {
            var treeView = this.TreeViewHandler;
            if (treeView == null || treeView.View == null)
                return;
            var layout = treeView.LayoutManager;
            layout.AddChildren();
            var lines = new VisibleLinesCollection();
            foreach (var itemInfo in layout.ItemInfo)
                lines.Add(new VisibleLineInfo(itemInfo.ItemIndex, itemInfo.Top, itemInfo.Height));
            layout.EnsureItems(lines);
            Initialize(lines.Count, 1);
            layout.ArrangeItems(new Size((int)this.Frame.Width, (int)this.Frame.Height));
            layout.UpdateScrollBar();
        }

        /// <summary>
        /// Adds the rows that are not shown yet.
        /// </summary>
        internal void Add()
        {
            var treeView = this.TreeViewHandler;
            if (treeView == null)
                return;
            foreach (var itemInfo in treeView.LayoutManager.ItemInfo)
                if (itemInfo.Element != null && itemInfo.Element.Superview != this)
                    this.AddSubview(itemInfo.Element);
        }

        private void UpdateScrollRange(Size availableSize, ref bool isLineSizeChanged)
        {
            var height = this.TreeViewHandler?.ItemSize.Height ?? 0;
            isLineSizeChanged = this.RowHeights != null && this.RowHeights.DefaultLineSize != height;
            if (this.RowHeights != null)
                this.RowHeights.DefaultLineSize = height;
        }
    }
}
