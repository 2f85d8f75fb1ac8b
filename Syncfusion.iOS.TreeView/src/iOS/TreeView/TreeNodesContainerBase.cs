/*
 * Hosts tree rows inside a scroll view subclass and keeps the scroll state they rely on: a rows
 * scroll axis, a line size collection for row heights, a scroll bar and a layout manager, each
 * held in a private field behind a property. TotalExtent reads its value from the row height
 * collection. ResetRowHeights and UpdateScrollBar pass their work on to the scroll profile and the
 * scroll bar. ClearChildren detaches every subview, and UpdateAxis hands the available size on to
 * the scroll range update.
 */
using Syncfusion.GridCommon.ScrollAxis;
using UIKit;
using System.Drawing;
using CoreGraphics;
using Foundation;

///Model layout
namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// Layouts that positions and sizes views in child rows and columns.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal partial class TreeNodesContainerBase : UIScrollView
    {
        #region Private Members

        private IScrollBar scrollBar;

        /// <summary>
        /// Holds the rows metrics.
        /// </summary>
        private ScrollAxisBase scrollRows;

        private LayoutBase layoutManager;

        private LineSizeCollection rowHeights;

        #endregion

        #region Constructors

        internal TreeNodesContainerBase()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the height of the rows.
        /// </summary>
        /// <value>The height of the rows.</value>
        public ScrollAxisBase ScrollRows
        {
            get
            {
                return this.scrollRows;
            }

            internal set
            {
                this.scrollRows = value;
            }
        }

        /// <summary>
        /// Returns the container itself, so code that needs the scrolling view receives this same
        /// instance.
        /// </summary>
        internal UIScrollView ScrollOwner
        {
            get
            {
                return this;
            }
        }

        internal LayoutBase TreeViewLayoutManager
        {
            set
            {
                this.layoutManager = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of rows calculated for a particular panel size.
        /// </summary>
        internal LineSizeCollection RowHeights
        {
            get
            {
                return this.rowHeights;
            }

            private set
            {
                this.rowHeights = value;
            }
        }

        internal IScrollBar ScrollBar
        {
            get
            {
                return this.scrollBar;
            }
        }

        /// <summary>
        /// Reads the summed extent of all rows from RowHeights, so RowHeights must be assigned
        /// before this is read.
        /// </summary>
        internal double TotalExtent
        {
            get
            {
                return this.RowHeights.TotalExtent;
            }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// ScrollRows must be set before this is called; only its scroll profile may be missing, in
        /// which case nothing is reset.
        /// </summary>
        internal void ResetRowHeights()
        {
            var profile = this.ScrollRows.ScrollProfile;
            if (profile != null)
            {
                profile.Reset();
            }
        }

        /// <summary>
        /// Passes the work to the scroll bar, which must already be assigned, so that it recomputes
        /// its scroll axis properties.
        /// </summary>
        internal void UpdateScrollBar()
        {
            this.ScrollBar.ChangeScrollAxisProperties();
        }

        internal int RowCount
        {
            set
            {
            }
        }

        internal double ScrollOffset
        {
            set
            {
            }   
        }

        internal void InsertRows(int insertAtRowIndex, int count)
        {
        }

        internal void RemoveRows(int removeAtRowIndex, int count)
        {
        }

        internal void SetDefaultLineSize(double size)
        {
        }
        
        #region Realization

        internal void UpdateAxis(Size availableSize)
        {
            // Starts false and is passed by reference so that UpdateScrollRange can set it when a
            // line size changes.
            bool isLineSizeChanged = false;
            UpdateScrollRange(availableSize, ref isLineSizeChanged);
        }

        internal void EnsureItems()
        {
        }

        internal void ClearChildren()
        {
            // The subview array is fetched once and its length cached, so removing each child from
            // its superview does not shift the entries still to be visited; with no subviews
            // nothing happens.
            var childs = this.Subviews;
            if (childs != null)
            {
                int len = childs.Length;
                for (int j = 0; j < len; j++)
                {
                    var child = childs[j];
                    child.RemoveFromSuperview();
                }
            }
        }

        internal void AddChild(UIView child, int index = 0)
        {
        }

        internal void ArrangeItems(Size size)
        {
        }

        #endregion

        #endregion

        #region Private Methods

        private void SetRowCount(int value)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
    }
}
