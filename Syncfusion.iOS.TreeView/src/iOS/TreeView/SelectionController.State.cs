using System;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.TreeView.Engine;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// The selection state the controller keeps and its helpers.
    /// </summary>
    public partial class SelectionController
    {
        private ObservableCollection<object> selectedItems = new ObservableCollection<object>();

        /// <summary>
        /// Gets or sets the selected items; a null collection stands for an empty one.
        /// </summary>
        internal ObservableCollection<object> SelectedItems
        {
            get { return selectedItems; }
            set { selectedItems = value ?? new ObservableCollection<object>(); }
        }

        internal object SelectedItem { get; set; }

        internal object CurrentSelectedItem { get; set; }

        internal bool IsInMultiSelect
        {
            get { return TreeView.SelectionMode == Syncfusion.XForms.TreeView.SelectionMode.Multiple || TreeView.SelectionMode == Syncfusion.XForms.TreeView.SelectionMode.Extended; }
        }

        /// <summary>
        /// Expands or collapses the node and raises the expanded or collapsed event once the
        /// animation has had its time.
        /// </summary>
        private void ExpandOrCollapse(TreeViewNode node)
        {
            var wasExpanded = node.IsExpanded;
            if (!TreeView.ToggleExpandedState(node))
                return;
            var interval = TimeSpan.FromMilliseconds(TreeView.ExpandCollapseAnimationDuration);
            if (wasExpanded)
                RaiseNodeCollapsedEventWithDelay(interval, node);
            else
                RaiseNodeExpandedEventWithDelay(interval, node);
        }

        /// <summary>
        /// Gets the item that stands for the node in the selection: its content, or the node itself
        /// when it has none.
        /// </summary>
        private static object GetItem(TreeViewNode node)
        {
            return node.Content ?? node;
        }

        private void SetIsSelected(object item, bool isSelected)
        {
            var node = FindNode(TreeView.View?.Nodes, item);
            if (node != null)
                node.IsSelected = isSelected;
        }

        private static TreeViewNode FindNode(TreeViewNodeCollection nodes, object item)
        {
            if (nodes == null)
                return null;
            foreach (var node in nodes)
            {
                if (GetItem(node) == item)
                    return node;
                var child = FindNode(node.ChildNodes, item);
                if (child != null)
                    return child;
            }
            return null;
        }
    }

    /// <summary>
    /// The selection controller of the tree view: it marks the rows of the selected items.
    /// </summary>
    internal class TreeSelectionController : SelectionController
    {
        public TreeSelectionController(SolnoDor treeView) : base(treeView)
        {
        }

        internal void ApplyMergeLayerInfoToMultipleSelectedItem(TreeViewItemInfoBase itemInfo)
        {
            if (IsInMultiSelect)
                itemInfo.IsSelectedItem = SelectedItems.Contains(GetItemOf(itemInfo));
        }

        internal void ApplyMergeLayerInfoToSingleSelectedItem(TreeViewItemInfoBase itemInfo)
        {
            if (!IsInMultiSelect)
                itemInfo.IsSelectedItem = SelectedItems.Contains(GetItemOf(itemInfo));
        }

        private static object GetItemOf(TreeViewItemInfoBase itemInfo)
        {
            return itemInfo.Node?.Content ?? itemInfo.Node;
        }
    }
}
