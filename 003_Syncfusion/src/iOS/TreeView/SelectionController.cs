using System;
using System.Collections.Specialized;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.TreeView.Engine;
using Foundation;
using Syncfusion.XForms.TreeView;
using UIKit;
using CoreGraphics;
using Xamarin.Forms;

#if __UNIFIED__
#else
using SizeF = CoreGraphics.CGSize;
using RectangleF = CoreGraphics.CGRect;
using PointF = CoreGraphics.CGPoint;
#endif

namespace Syncfusion.iOS.TreeView
{
	[Preserve(AllMembers = true)]
	public class SelectionController : IDisposable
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
		}

		internal void ProcessSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
		{
		}

		internal void ProcessSingleSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
		{
		}

		internal void ProcessMultipleSelection(TreeViewItemInfoBase itemInfo, object itemdata = null)
		{
		}

		internal void ProcessItemSelection(object addedItem, object removedItem, bool needtoforcelayout = true, bool needtoresetcurrentitem = false)
		{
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
