using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.TreeView.Engine;
using Foundation;
using Syncfusion.XForms.TreeView;
using UIKit;
using CoreGraphics;
using Xamarin.Forms;
using SelectionMode = Syncfusion.XForms.TreeView.SelectionMode;

#if __UNIFIED__
#else
using SizeF = CoreGraphics.CGSize;
using RectangleF = CoreGraphics.CGRect;
using PointF = CoreGraphics.CGPoint;
#endif

namespace Syncfusion.iOS.TreeView
{
	[Preserve(AllMembers = true)]
	public partial class SelectionController : IDisposable
	{
		#region Fields

		internal bool IsInSelection;

		protected internal SolnoDor TreeView;
		NSTimer timer;

		#endregion


		#region Constructor

		public SelectionController(SolnoDor treeView)
		{
			TreeView = treeView;
		}

		#endregion

		#region Interface Implementation

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion

		#region Internal Methods

		internal void HandleTouchInteraction(TouchGesture gesture, TreeViewItemInfoBase itemInfo, CGPoint position, bool isExpanderView)
		{
			var node = itemInfo.Node;
			switch (gesture)
			{
				case TouchGesture.Tapped:
					if (TreeView.RaiseItemTappedEvent(node, position))
						return;
					if (isExpanderView || TreeView.ActualExpandActionTarget == ExpandActionTarget.Node)
						ExpandOrCollapse(node);
					if (!isExpanderView)
						ProcessSelection(itemInfo);
					break;
				case TouchGesture.DoubleTapped:
					if (!TreeView.RaiseItemDoubleTappedEvent(node, position) && TreeView.AllowExpandOnDoubleTap)
						ExpandOrCollapse(node);
					break;
				case TouchGesture.LongPressed:
					TreeView.RaiseItemHoldingEvent(node, position);
					break;
			}
		}

		internal void ProcessSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
		{
			if (TreeView.SelectionMode == SelectionMode.None)
				return;
			if (TreeView.SelectionMode == SelectionMode.Single || TreeView.SelectionMode == SelectionMode.SingleDeselect)
				ProcessSingleSelection(itemInfo, itemdata);
			else
				ProcessMultipleSelection(itemInfo, itemdata);
		}

		internal void ProcessSingleSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
		{
			var item = itemdata ?? GetItem(itemInfo.Node);
			var removedItem = SelectedItems.FirstOrDefault();
			if (removedItem == item)
			{
				// A selected item is deselected by a tap only in single deselect mode.
				if (TreeView.SelectionMode == SelectionMode.SingleDeselect)
					ProcessItemSelection(null, item);
				return;
			}
			ProcessItemSelection(item, removedItem);
		}

		internal void ProcessMultipleSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
		{
			var item = itemdata ?? GetItem(itemInfo.Node);
			if (SelectedItems.Contains(item))
				ProcessItemSelection(null, item);
			else
				ProcessItemSelection(item, null);
		}

		internal void ProcessItemSelection(object addedItem, object removedItem, bool needtoforcelayout = true, bool needtoresetcurrentitem = false)
		{
			var addedItems = addedItem != null ? new List<object> { addedItem } : new List<object>();
			var removedItems = removedItem != null ? new List<object> { removedItem } : new List<object>();
			if (TreeView.RaiseSelectionChangingEvent(addedItems, removedItems))
				return;

			if (removedItem != null)
			{
				SelectedItems.Remove(removedItem);
				SetIsSelected(removedItem, false);
			}
			if (addedItem != null)
			{
				SelectedItems.Add(addedItem);
				SetIsSelected(addedItem, true);
			}
			TreeView.SelectedItem = SelectedItems.LastOrDefault();
			if (addedItem != null || needtoresetcurrentitem)
				TreeView.CurrentItem = addedItem;
			if (needtoforcelayout)
				TreeView.RefreshSelection();
			TreeView.RaiseSelectionChangedEvent(addedItems, removedItems);
		}

		internal void ProcessSelectionPropertiesChanged(object oldValue, object newValue, bool isSelectedItem)
		{
		}

		internal void ProcessCurrentItemChanged(object oldValue, object newValue)
		{
		}

		internal void ProcessSelectedItemChanged(object oldValue, object newValue)
		{
		}

		internal void SelectAll(TopLevelNode topLevelNode)
		{
		}

		internal void UpdateSelectionProperties(bool canFocusTreeView = false, bool resetCurrentItem = false, object currentitem = null)
		{
		}

		#endregion

		#region Virtual Methods

		protected internal virtual void ProcessSelectedItemsCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		protected virtual void AnimateSelectedItem(UIView selectedView,TreeViewItemInfoBase itemInfo)
		{
		}

		#endregion

		#region Helper Methods

		void RaiseNodeExpandedEventWithDelay(TimeSpan interval, TreeViewNode treeViewNode)
		{
			if (this.timer != null && this.timer.IsValid == true)
			this.timer.Invalidate();

			this.timer = NSTimer.CreateScheduledTimer(interval, t =>
			{
				TreeView.RaiseNodeExpandedEvent(treeViewNode);
				t.Invalidate();
				t.Dispose();
			});
		}

		void RaiseNodeCollapsedEventWithDelay(TimeSpan interval, TreeViewNode treeViewNode)
		{
			if (this.timer != null && this.timer.IsValid == true)
			this.timer.Invalidate();

			this.timer = NSTimer.CreateScheduledTimer(interval, t =>
			{
				TreeView.RaiseNodeCollapsedEvent(treeViewNode);
				t.Invalidate();
				t.Dispose();
			});
		}


		#endregion

	}


}
