using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using CoreGraphics;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.TreeView.Engine;
using Syncfusion.XForms.TreeView;
using UIKit;
using Xamarin.Forms;
using ScrollToPosition = Syncfusion.XForms.TreeView.ScrollToPosition;
using ItemTappedEventArgs = Syncfusion.XForms.TreeView.ItemTappedEventArgs;
using Syncfusion.iOS.TreeView.Control.Helpers;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// The settings, state and loading of the native tree view that its other parts read.
    /// </summary>
    public partial class SolnoDor
    {
        #region Settings

        public bool AutoExpandOnNodeAdd { get; set; }

        public bool AllowExpandOnKeyDown { get; set; }

        public bool AllowAutoScroll { get; set; }

        public bool AllowExpandOnDoubleTap { get; set; }

        public bool AllowRollBackOnCancel { get; set; }

        public bool EnableDynamicHeight { get; set; }

        public bool HasSiblings { get; set; }

        public bool HasStableChildrens { get; set; }

        public FlowDirection FlowDirection { get; set; }

        public ExpanderDisplayMode ExpanderDisplayMode { get; set; }

        public UIColor TouchEffectColor { get; set; }

        public bool ShowTouchEffect { get; set; }

        /// <summary>
        /// Gets or sets the indentation of each level; the same setting as <see cref="Indentation"/>.
        /// </summary>
        public double IndentWidth
        {
            get { return indentation; }
            set { Indentation = value; }
        }

        public DataTemplate ItemTemplate { get; set; }

        public DataTemplate ExpanderTemplate { get; set; }

        public double CheckBoxStrokeThickness { get; set; }

        public double CheckBoxSize { get; set; }

        public Color CheckedColor { get; set; } = Color.Default;

        public Color ActualItemBackgroundColor { get; set; } = Color.Transparent;

        public UIView SelectionBackgroundView { get; set; }

        #endregion

        #region State

        public TreeViewAdapter TreeViewAdapter { get; internal set; }

        internal TreeViewTouchHandler Touch { get; private set; }

        internal TreeViewTouchHandler TreeViewTouchHandler
        {
            get { return Touch; }
        }

        /// <summary>
        /// Gets the Forms control this native view renders.
        /// </summary>
        internal Syncfusion.XForms.TreeView.SolnoDor Element
        {
            get { return FormsTreeView; }
        }

        internal ExpandCollapseController ExpandCollapseController { get; } = new ExpandCollapseController();

        internal double ExpandCollapseAnimationDuration
        {
            get { return TreeViewAdapter != null ? TreeViewAdapter.AnimationDuration : 0; }
        }

        internal CGSize ItemSize
        {
            get { return new CGSize(Bounds.Width, itemHeight); }
        }

        internal double ExpanderViewWidth
        {
            get { return expanderWidth; }
        }

        internal ExpandActionTarget ActualExpandActionTarget
        {
            get { return expandActionTarget; }
        }

        internal TopLevelNode TopLevelNodes
        {
            get { return View != null ? View.RootNode : null; }
        }

        internal VisibleLinesCollection VisibleLinesCollection { get; } = new VisibleLinesCollection();

        internal VisibleLinesCollection UpdatedVisibleLinesCollection { get; } = new VisibleLinesCollection();

        internal CurrentCellInfo CurrentCell { get; set; }

        internal DynamicContentViewManager DynamicContentViewManager { get; set; }

        internal TreeViewScrollView ScrollView { get; private set; }

        internal bool IsDisposed
        {
            get { return IsInDisposing; }
        }

        internal bool AdjustScrollViewOffset { get; set; }

        internal bool IsInvalidate { get; set; }

        internal bool IsTreeViewAdaptive { get; set; }

        /// <summary>
        /// Gets a new view that shows a node's content when no item template is set.
        /// </summary>
        internal View DefaultView
        {
            get
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, ".");
                return label;
            }
        }

        #endregion

        #region Loading and layout

        /// <summary>
        /// Creates the parts the view works with before any setting reaches it.
        /// </summary>
        void Initialize()
        {
            LayoutManager = new LinearLayout { TreeView = this };
            SelectionController = new TreeSelectionController(this);
            Touch = new TreeViewTouchHandler(this);
            ScrollView = new TreeViewScrollView();
        }

        /// <summary>
        /// Loads the view on its first layout: builds the nodes from the data set so far, hosts the
        /// node container and raises the loaded event.
        /// </summary>
        internal void LoadView()
        {
            if (!IsViewLoaded)
            {
                IsViewLoaded = true;
                RefreshTreeView(false);
            }

            if (TreeNodeContainer == null)
                return;
            HostTreeNodeContainer();

            if (!IsLoadedEventFired)
            {
                IsLoadedEventFired = true;
                RaiseTreeViewLoadedEvent();
            }
        }

        /// <summary>
        /// Shows the current node container in place of one the view was built with before.
        /// </summary>
        private void HostTreeNodeContainer()
        {
            foreach (var container in Subviews.OfType<TreeNodeContainer>())
                if (container != TreeNodeContainer)
                    container.RemoveFromSuperview();
            if (TreeNodeContainer.Superview != this)
                AddSubview(TreeNodeContainer);
            TreeNodeContainer.Frame = Bounds;
        }

        internal void AddToUpdatedVisibleLinesCollection()
        {
            UpdatedVisibleLinesCollection.Clear();
            UpdatedVisibleLinesCollection.AddRange(LayoutManager.VisibleLinesCollection);
        }

        private void View_TreeViewNodeCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsViewLoaded && TreeNodeContainer != null)
            {
                HostTreeNodeContainer();
                RefreshTreeNodeContainer();
            }
        }

        /// <summary>
        /// Scrolls the node container so that the row at the index shows at the given position.
        /// </summary>
        private void DoScrolling(int itemIndex, ScrollToPosition scrollToPosition, bool disableAnimation)
        {
            if (TreeNodeContainer == null)
                return;
            var top = itemIndex * itemHeight;
            if (scrollToPosition == ScrollToPosition.Center)
                top -= (Bounds.Height - itemHeight) / 2;
            else if (scrollToPosition == ScrollToPosition.End)
                top -= Bounds.Height - itemHeight;
            this.UpdateScrollPosition(Math.Max(0, top), disableAnimation);
        }

        #endregion

        #region Node helpers

        /// <summary>
        /// Gets how many levels the node is below the top level.
        /// </summary>
        internal int GetIndentLevel(TreeViewNode node)
        {
            return Math.Max(0, node.Level);
        }

        internal string GetNodeDisplayText(TreeViewNode node)
        {
            return node?.Content?.ToString();
        }

        /// <summary>
        /// Gets the Forms view that shows the node's content: the item template's, or the default.
        /// </summary>
        internal object GetContentViewType(TreeViewNode node)
        {
            return ItemTemplate != null ? ItemTemplate.CreateContent() : DefaultView;
        }

        internal bool GetCheckBoxVisibility(TreeViewNode node)
        {
            return CheckBoxSize > 0;
        }

        internal bool? GetIsChecked(TreeViewNode node)
        {
            return node.IsChecked;
        }

        /// <summary>
        /// Expands a collapsed node or collapses an expanded one, raising the Forms control's
        /// expanding or collapsing event first; a handler that cancels it keeps the node as it is.
        /// </summary>
        internal bool ToggleExpandedState(TreeViewNode node)
        {
            if (node == null || !node.HasChildNodes && node.ChildNodes.Count == 0)
                return false;
            if (node.IsExpanded)
            {
                if (FormsTreeView != null && FormsTreeView.RaiseNodeCollapsingEvent(node))
                    return false;
                CollapseNode(node);
            }
            else
            {
                if (FormsTreeView != null && FormsTreeView.RaiseNodeExpandingEvent(node))
                    return false;
                ExpandNode(node);
            }
            return true;
        }

        /// <summary>
        /// Brings the node into view at a position given in the scroll axis' terms.
        /// </summary>
        public void BringIntoView(TreeViewNode item, bool disableAnimation, bool canExpand, Syncfusion.GridCommon.Scroll.ScrollToPosition scrollToPosition)
        {
            BringIntoView(item, disableAnimation, canExpand, (ScrollToPosition)scrollToPosition);
        }

        /// <summary>
        /// Brings the data object's node into view at a position given in the scroll axis' terms.
        /// </summary>
        public void BringIntoView(object dataObject, bool disableAnimation, bool canExpand, Syncfusion.GridCommon.Scroll.ScrollToPosition scrollToPosition)
        {
            BringIntoView(dataObject, disableAnimation, canExpand, (ScrollToPosition)scrollToPosition);
        }

        internal bool RaiseItemTappedEvent(TreeViewNode node, CGPoint position)
        {
            return FormsTreeView != null && FormsTreeView.RaiseItemTappedEvent(new ItemTappedEventArgs { Node = node, Position = new Xamarin.Forms.Point(position.X, position.Y) });
        }

        internal bool RaiseItemDoubleTappedEvent(TreeViewNode node, CGPoint position)
        {
            return FormsTreeView != null && FormsTreeView.RaiseItemDoubleTappedEvent(new ItemDoubleTappedEventArgs { Node = node, Position = new Xamarin.Forms.Point(position.X, position.Y) });
        }

        internal bool RaiseItemHoldingEvent(TreeViewNode node, CGPoint position)
        {
            return FormsTreeView != null && FormsTreeView.RaiseItemHoldingEvent(new ItemHoldingEventArgs { Node = node, Position = new Xamarin.Forms.Point(position.X, position.Y) });
        }

        internal bool RaiseSelectionChangingEvent(IList<object> addedItems, IList<object> removedItems)
        {
            return FormsTreeView != null && FormsTreeView.RaiseSelectionChangingEvent(addedItems, removedItems);
        }

        #endregion
    }

    /// <summary>
    /// The direction the rows are laid out in.
    /// </summary>
    public enum FlowDirection
    {
        MatchParent = 0,
        LeftToRight = 1,
        RightToLeft = 2
    }

    /// <summary>
    /// Defines whether the expander is shown.
    /// </summary>
    public enum ExpanderDisplayMode
    {
        Visible = 0,
        Hidden = 1
    }

    /// <summary>
    /// The touch gestures a row recognises.
    /// </summary>
    public enum TouchGesture
    {
        Tapped,
        DoubleTapped,
        LongPressed
    }

    /// <summary>
    /// The parts of a row whose pressed state can dim it.
    /// </summary>
    internal enum PressedGesture
    {
        Item,
        ExpanderView
    }

    /// <summary>
    /// Tells whether an expand or collapse is running.
    /// </summary>
    internal class ExpandCollapseController
    {
        internal bool IsExpandingOrCollapsing { get; set; }
    }

    /// <summary>
    /// The row and column of the current cell.
    /// </summary>
    internal class CurrentCellInfo
    {
        internal VisibleLineInfo Position { get; set; }

        internal bool IsValid
        {
            get { return Position != null; }
        }
    }

    /// <summary>
    /// Keeps the row indexes whose content was expanded to its own height.
    /// </summary>
    internal class DynamicContentViewManager
    {
        internal HashSet<int> ExpandedNodes { get; } = new HashSet<int>();

        internal void RemoveExpandedNodeByIndex(int index)
        {
            ExpandedNodes.Remove(index);
        }
    }

    /// <summary>
    /// The scroll views of the tree view: the list and the view that holds it.
    /// </summary>
    internal class TreeViewScrollView
    {
        internal UIScrollView MyScrollView { get; } = new UIScrollView();

        internal UIScrollView ParentScroll { get; } = new UIScrollView();
    }

    /// <summary>
    /// Event data of a node that was expanded or collapsed.
    /// </summary>
    public class ExpandedStateChangeEventArgs : NodeExpandedCollapsedEventArgs
    {
        public ExpandedStateChangeEventArgs(TreeViewNode node)
        {
            Node = node;
        }
    }
}
