/*
 * Lays out the visible tree rows as one vertical column and forwards item refresh, reset and
 * selection work to the item container generator. EnsureItems turns the scroll axis's visible
 * lines into item infos and stores them. ArrangeItems then gets or creates a TreeViewItem for each
 * stored info, has the adapter place it, and records where the last row ends. EnsureItems
 * therefore has to run before ArrangeItems, or ArrangeItems places the rows of the previous pass.
 * The expand/collapse helper fills the layout manager's set of animating lines and animates the
 * row count and scroll bar update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Collections.Specialized;
using Syncfusion.XForms.iOS;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.TreeView.Engine;
using Foundation;
using UIKit;
using CoreGraphics;
using ObjCRuntime;

namespace Syncfusion.iOS.TreeView
{
	[Preserve(AllMembers = true)]
	internal partial class LinearLayout : LayoutBase
	{
		#region Fields

		/// <summary>
		/// Item infos of the current visible lines. Only EnsureItems sets it, through the items
		/// setter. ArrangeItems reads it and Dispose clears it.
		/// </summary>
		private List<TreeViewItemInfo> visibleItems;

		#endregion

		#region Constructor

		public LinearLayout()
		{
			
		}
		#endregion

		#region Properties

		private List<TreeViewItemInfo> items 
		{ 
			set 
			{	
				visibleItems = value;	
			}          
		}

		#endregion

		#region Override methods

		/// <summary>
		/// Clears ItemContainerTable before placing rows again. If EnsureItems has not run yet,
		/// visibleItems is null, so no row is placed and the footer values keep their old values.
		/// </summary>
		internal override void ArrangeItems(Size size)
		{
			if (this.ItemContainerTable != null)
				this.ItemContainerTable.Clear();

			if (visibleItems != null)
			{
				foreach(var item in visibleItems)
				{
					TreeViewItem treeViewItem = TreeViewAdapter.TreeView.LayoutManager.GetOrCreateItem(this.TreeViewAdapter, item);
					TreeViewAdapter.LayoutTreeViewItem(treeViewItem);
				}

				// For example, a last row with Top 400 and Height 40 gives VisibleFooterMargin 440
				// and LastVisibleLineTop 400. An empty list leaves both unchanged.
				var lastVisibleLine = visibleItems.LastOrDefault();
				if (lastVisibleLine != null)
				{
					this.VisibleFooterMargin = lastVisibleLine.Top + lastVisibleLine.Height;
					this.LastVisibleLineTop = lastVisibleLine.Top;
				}
			}

		}

		internal override void EnsureItems(VisibleLinesCollection visibleLines)
		{
			// A LineIndex past the end of ItemInfo, or an entry that is not a TreeViewItemInfo,
			// yields null and is filtered out, so such lines get no row instead of throwing.
			this.items = visibleLines.Select(line => TreeViewAdapter.TreeView.LayoutManager.ItemInfo.ElementAtOrDefault(line.LineIndex) as TreeViewItemInfo).Where(info => info != null).ToList();
			this.ItemContainerGenerator.RefreshAllItems();
			this.VisibleLinesCollection = visibleLines;

			var lastVisibleLine = visibleLines.LastOrDefault();
			// This Corner-based margin is temporary: the next ArrangeItems overwrites it with the
			// last row's Top plus Height.
			if (lastVisibleLine != null)	
				this.VisibleFooterMargin = lastVisibleLine.Corner;

			// Records the lines and invalidates measuring only when the visible lines differ from
			// the last recorded collection, so scrolling over the same lines does not trigger a
			// new measure.
			if (!TreeViewAdapter.TreeView.UpdatedVisibleLinesCollection.SequenceEqual(visibleLines))
			{
				TreeViewAdapter.TreeView.AddToUpdatedVisibleLinesCollection();
				TreeViewAdapter.TreeView.LayoutManager.InvalidateMeasureInfo();
			}
		}

		internal override void AddChildren()
		{
			ItemContainerGenerator.GenerateItems();
		}

		internal override void UpdateRowCount()
		{
		}

		internal override void RefreshTreeViewItem(object itemData, TreeViewItemInfoBase itemInfo = null)
		{
			ItemContainerGenerator.RefreshItem(itemData, itemInfo);
		}

		internal override void RefreshTreeViewItems(int itemIndex = -1)
		{
			ItemContainerGenerator.RefreshRange(itemIndex);
		}

		internal override void ResetTreeViewItems()
		{
			ResetTreeViewItems(Syncfusion.XForms.TreeView.ItemType.All);
		}

		internal override void ResetTreeViewItems(Syncfusion.XForms.TreeView.ItemType type, bool needToReload = false)
		{
			ItemContainerGenerator.ResetItems(type);
		}

		internal override void ResetExpanderViewItems()
		{
			this.ItemContainerGenerator.ResetExpanderViewItems();
		}

		internal override void ResetContentViewItems()
		{
			this.ItemContainerGenerator.ResetContentViewItems();
		}

		/// <summary>
		/// Drops both the pooled containers and the container table, so the next arrange has to
		/// create every row again.
		/// </summary>
		internal override void UnLoadTreeViewItems()
		{
			ItemContainerGenerator.DefaultGenerator.AvailableContainers.Clear();
			if (ItemContainerTable != null)
				this.ItemContainerTable.Clear();
		}

		internal override void UpdateSelectedItems()
		{
			this.ItemContainerGenerator.UpdateSelectedItems();
		}

		internal override void UpdateEffectsView()
		{
			this.ItemContainerGenerator.UpdateEffectsView();
		}

		internal override void UpdateTreeViewItemSize(TreeViewItemInfoBase itemInfo)
		{
			ItemContainerGenerator.UpdateTreeViewItemSize(itemInfo);
		}

		internal override void ProcessCollectionChanged(NotifyCollectionChangedAction action, int index, int count)
		{
		}

		internal override void Dispose()
		{
			if (visibleItems != null)
				this.visibleItems.Clear();

			base.Dispose();
		}

		#endregion

		/// <summary>
		/// When expanding, the lines in ExpandedNodes join the animating set before the animation
		/// starts. When collapsing, descendants are collapsed first, and ExpandedNodes moves into
		/// the set only in the completion handler.
		/// </summary>
		private void ApplyAnimationOnExpandCollapse(TreeViewItemInfo item)
		{
			int count = 0;
			this.TreeViewAdapter.TreeView.LayoutManager.VisibleLinesAnimationInProgress.Clear();
			if (item.isExpanding)
			{
				foreach (var line in item.ExpandedNodes)
					TreeViewAdapter.TreeView.LayoutManager.VisibleLinesAnimationInProgress.Add(line);
				item.ExpandedNodes.Clear();
			}
			else
				this.TreeViewAdapter.TreeView.LayoutManager.CollapseDescendants(item.ExpandedNodes);

			// Animates only if the duration is nonzero and at least one line is animating.
			// Otherwise the row count and scroll bar update at once.
			if (this.TreeViewAdapter.TreeView.ExpandCollapseAnimationDuration != 0 && this.TreeViewAdapter.TreeView.LayoutManager.VisibleLinesAnimationInProgress.Count > 0)
			{
				TreeViewItemInfo itemInfo = item;

				itemInfo.NeedToAnimate = true;
				this.TreeViewAdapter.TreeView.ExpandCollapseController.IsExpandingOrCollapsing = true;

				itemInfo.BackgroundColor = null;
				itemInfo.TextColor = null;


				// The duration is divided by 1000 because AnimateNotify takes seconds.
				UIView.AnimateNotify(this.TreeViewAdapter.TreeView.ExpandCollapseAnimationDuration/1000, () =>
				{
					this.TreeViewAdapter.TreeView.LayoutManager.UpdateRowCount();
					this.TreeViewAdapter.TreeView.LayoutManager.UpdateScrollBar();
				}, (b) =>
				{
					// Cleanup runs whether the animation completed or was interrupted, so the flags,
					// the animating lines and the row count are always settled.
					itemInfo.NeedToAnimate = false;
					System.Diagnostics.Debug.WriteLine("ExpandCollapseAnimationDuration-{0}", this.TreeViewAdapter.TreeView.ExpandCollapseAnimationDuration);
					this.TreeViewAdapter.TreeView.ExpandCollapseController.IsExpandingOrCollapsing = false;
					this.TreeViewAdapter.TreeView.LayoutManager.VisibleLinesAnimationInProgress.Clear();
					if (!item.isExpanding)
					{
						foreach (var line in item.ExpandedNodes)
							TreeViewAdapter.TreeView.LayoutManager.VisibleLinesAnimationInProgress.Add(line);
						item.ExpandedNodes.Clear();
					}
					this.TreeViewAdapter.TreeView.LayoutManager.UpdateRowCount();
					this.TreeViewAdapter.TreeView.LayoutManager.UpdateScrollBar();
				});
			}
			else
			{
				// The row count and scroll bar still have to be updated when there is no
				// animation, or the expanded or collapsed rows would not show.
				this.TreeViewAdapter.TreeView.LayoutManager.UpdateRowCount();
				this.TreeViewAdapter.TreeView.LayoutManager.UpdateScrollBar();
			}
		}
	}
}
