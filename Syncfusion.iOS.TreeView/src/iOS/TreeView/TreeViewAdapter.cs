using System;
using System.Collections.Generic;
using Syncfusion.TreeView.Engine;
using Foundation;
using UIKit;
using CoreGraphics;
using System.Linq;
using Syncfusion.XForms.TreeView;
using ObjCRuntime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

#if __UNIFIED__
#else
using RectangleF = CoreGraphics.CGRect;
using SizeF = CoreGraphics.CGSize;
using PointF = CoreGraphics.CGPoint;
#endif

namespace Syncfusion.iOS.TreeView
{
	[Preserve(AllMembers = true)]
	public partial class TreeViewAdapter:NSObject
	{
		#region Fields

		private SolnoDor treeView;

		#endregion

		#region Constructor

		public TreeViewAdapter()
		{
		}

		#endregion

		#region Events

		#endregion

		#region Properties

		public SolnoDor TreeView
		{
			get { return treeView; }
			internal set { treeView = value; }
		}

		public virtual int ItemCount
		{
			get
			{
				if (this.TreeView.AutoExpandMode != Syncfusion.XForms.TreeView.AutoExpandMode.None)
				{
					return this.TreeView.VisibleLinesCollection.Count;
				}
				else if (this.TreeView.TopLevelNodes != null)
				{
					return this.TreeView.TopLevelNodes.GetAllVisibleDescendantsCount();
				}
				else
				{
					return 0;
				}
			}
		}
		#endregion

		#region Public Methods
		public virtual void UpdateView(UICollectionViewCell itemView, int position)
		{
			TreeViewItemInfoBase item;
			if (TreeView.LayoutManager.ItemInfo.Count == this.ItemCount)
			{
				item = TreeView.LayoutManager.ItemInfo[position];
			}
			else
			{
				item = TreeView.LayoutManager.RowGenerator.Items.FirstOrDefault(p => ((TreeViewItemInfo)p).RowIndex == position);
			}

			var treeViewItemHolder = itemView as TreeViewItemHolder;

			var treeviewItem = treeViewItemHolder.ChildView as TreeViewItem;
			if(item != null)
			{
				treeviewItem.CreateItemContainer(this, item);

				if (this.TreeView.LayoutManager.VisibleLinesAnimationInProgress.Contains((TreeViewItemInfo)item))
				{
					UpdateTreeViewItem((TreeViewItemInfo)item, this.TreeView, treeviewItem.TreeNodeView, treeviewItem.Adapter.TreeView.ExpanderTemplate, treeviewItem.Adapter.TreeView.ItemTemplate);

				}
				else
				{
					bool isExpanderView = ((TreeViewItemInfo)item).CurrentItem == TreeView.LayoutManager.ExpanderIndentifier;
					if (this.TreeView.TreeViewTouchHandler.WasSelectionPressIndicatorView(((TreeViewItemInfo)item).OwningView, ((TreeViewItemInfo)item).CurrentItem is TreeViewExpanderIdentifier, ((TreeViewItemInfo)item).TouchPoint))
					{
						((TreeViewItemInfo)item).OwningView.Touches(new HashSet<UITouch>() { new UITouch() }, new UIEvent());
					}

					if (!isExpanderView && ((TreeViewItemInfo)item).CurrentItem is TreeNodeViewModel &&
						((TreeViewItemInfo)item).OwningView == this.TreeView.SelectionController.TreeView.LayoutManager.lastTouchedView &&
						this.TreeView.SelectionController.TreeView.LayoutManager.LongPressFired)
					{							
						item.OwningView.Touches(new HashSet<TouchGesture>() { new TouchGesture() },CGPoint.Empty);
					}
				}

				itemView.LayoutSubviews();
				
		

			}

			var currentTreeViewItem = this.TreeView.LayoutManager.RowGenerator.Items.FirstOrDefault(x => (x as TreeViewItemInfo).OwningView == treeViewItemHolder.ChildView);

			if (currentTreeViewItem != null && (currentTreeViewItem as TreeViewItemInfo).CurrentItem is TreeNodeViewModel)
			{
				currentTreeViewItem.OwningView.TreeViewItemPanel.Subviews.FirstOrDefault().BackgroundColor = this.TreeView.ActualItemBackgroundColor.ToUIColor();
				currentTreeViewItem.OwningView.TreeViewItemPanel.Subviews.FirstOrDefault().Subviews.FirstOrDefault().BackgroundColor = this.TreeView.ActualItemBackgroundColor.ToUIColor();
				currentTreeViewItem.OwningView.TreeViewItemPanel.Subviews.FirstOrDefault().Subviews.FirstOrDefault().Subviews.FirstOrDefault().BackgroundColor = 
					this.TreeView.ActualItemBackgroundColor.ToUIColor();
			}
	
			//If property changes ( ex:item background, checkbox size) need to be updated immediately
			foreach (TreeViewItemInfoBase item2 in TreeView.LayoutManager.ItemInfo)
			{
				if (item2.OwningView != null)
					UpdateTreeViewItemSize(item2, TreeView.ItemSize, item2.OwningView.TreeViewItemPanel);
			}
		}

		#endregion

		#region Internal Methods

		internal static void UpdateExpanderVisibility(UIView view,bool hasChildNodes)
		{
			if (hasChildNodes)
				view.Alpha = 1;
			else
				view.Alpha = 0;
		}

		internal virtual void CreateTreeNodeView(TreeViewItemInfoBase itemInfo)
		{
			TreeNodeView treeNodeView = new TreeNodeView();
			treeNodeView.ExpanderView = new MaskedButton();

			if (!itemInfo.HasChildNodes)
			{
				treeNodeView.ExpanderView.Alpha = 0;
			}
			
			treeNodeView.ContentView = new UIView();

			if (itemInfo.CurrentItem is TreeNodeViewModel)
			{
				var treeView = this.TreeView;
				TreeNodeViewModel nodeData = itemInfo.CurrentItem as TreeNodeViewModel;
				TreeViewNode node = nodeData != null ? nodeData.Node : itemInfo.CurrentItem as TreeViewNode;
				UpdateTreeNodeView(node, treeNodeView);

				if (treeView.SelectionBackgroundView != null)
					treeNodeView.SelectionBackgroundView = new SelectionBackgroundWrapper(treeView.SelectionBackgroundView)
					{ };
			}
			if (this.TreeView.SelectionController.IsInMultiSelect || itemInfo.IsSelected)
				treeNodeView.UpdateSelectionState(itemInfo.IsSelected, false, !itemInfo.IsCurrent ? false : true);

			itemInfo.OwningView = treeNodeView;
		}

		internal virtual void RefreshExpanderAndContentView(TreeViewItemInfoBase itemInfoBase,SolnoDor treeView,DataTemplate expanderTemplate,DataTemplate itemTemplate)
		{
			UIView expanderView = null;

			if (itemInfoBase != null)
			{
				var itemInfo = itemInfoBase as TreeViewItemInfo;

				if (!(itemInfo.CurrentItem is TreeViewExpanderIdentifier))
				{
					if (itemInfo.OwningView != null)
					{
						if (expanderTemplate != null)
						{
							if (itemInfo.OwningView.ExpanderView.Subviews.LastOrDefault() != null && (itemInfo.OwningView.ExpanderView.Subviews.LastOrDefault() as UIView).RestorationIdentifier == "RetainView")
							{
								UIView view = itemInfo.OwningView.ExpanderView.Subviews.LastOrDefault() as UIView;
								view.RemoveFromSuperview();	
							}
							if (itemInfo.OwningView.ExpanderView != null)
							{
								UIView expndrVw = expanderTemplate.CreateContent() as UIView ?? new UIView();
								expanderView = expndrVw;
								if (expanderView.RestorationIdentifier == "RetainView")
								{
									if (itemInfo.OwningView.ExpanderView.Subviews.LastOrDefault() as UIView !=null)
									(itemInfo.OwningView.ExpanderView.Subviews.LastOrDefault() as UIView).RemoveFromSuperview();
								}									
									itemInfo.OwningView.ExpanderView.AddChildView(expndrVw);
							}
						}
						else if (itemInfo.OwningView.ExpanderView != null)
						{
							UIView expndrVw = new UILabel();
							expanderView = expndrVw;
														
								itemInfo.OwningView.ExpanderView.AddChildView(expndrVw);
						}

							if (itemInfo.CurrentItem is TreeNodeViewModel)
						{
							TreeNodeViewModel nodeData = itemInfo.CurrentItem as TreeNodeViewModel;
							TreeViewNode node = nodeData != null ? nodeData.Node : itemInfo.CurrentItem as TreeViewNode;

							if (expanderView != null)
								UpdateExpanderView(expanderView, itemInfo);

							if (itemInfo.OwningView.ContentView != null && (itemInfo.OwningView.ContentView.Subviews.FirstOrDefault() is UITextField))
							{
								UITextField uiTxtView = (itemInfo.OwningView.ContentView.Subviews.FirstOrDefault() as UITextField);
								uiTxtView.Text = treeView.GetNodeDisplayText(node);
								UpdateContentView(itemInfo.OwningView.ContentView, itemInfo);
							}
							else
							{
								var customView = TreeView.GetContentViewType(node) as View;

								if (customView != null)
								{
									var label = customView;

									label.BindingContext = nodeData ?? itemInfo.CurrentItem;
								}

								UpdateContentView(itemInfo.OwningView.ContentView, itemInfo);
							}
						}
					}

				}
				this.TreeView.LayoutManager.RefreshTreeViewItem(itemInfoBase.CurrentItem, itemInfoBase);
			}
		}

		internal void LayoutEffectsView(TreeViewItem treeViewItem)
		{
		}

		internal virtual void LayoutTreeViewItem(TreeViewItem treeViewItem)
		{
			// The row is placed at its line in the node container and its node view at its indent.
			var itemInfo = treeViewItem.ItemInfo;
			var container = this.TreeView.TreeNodeContainer;
			treeViewItem.Frame = new CGRect(0, itemInfo.Top, container.Frame.Width, itemInfo.Height);
			if (treeViewItem.Superview != container)
				container.AddSubview(treeViewItem);
			treeViewItem.ClipTreeViewItem();
			treeViewItem.LayoutIfNeeded();
		}

		protected virtual void UpdateExpanderView(UIView view, TreeViewItemInfoBase itemInfo)
		{
		}

		protected virtual void UpdateContentView(UIView view, TreeViewItemInfoBase itemInfo)
		{
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion

		#region Helper Methods

		

		void UpdateTreeNodeView(TreeViewNode treeViewNode,TreeNodeView treeNodeView)
		{
			bool isCheckBoxVisible = TreeView.GetCheckBoxVisibility(treeViewNode);
			if (treeNodeView.CheckBox == null && isCheckBoxVisible)
			{
				treeNodeView.CheckBox = new Syncfusion.iOS.Buttons.SfCheckBox();

				treeNodeView.CheckBox.TapState = Syncfusion.iOS.Buttons.TapState.None;
				treeNodeView.CheckBox.IsChecked = TreeView.GetIsChecked(treeViewNode);

				if (treeView.CheckBoxStrokeThickness != 0)
					treeNodeView.CheckBox.CheckedStrokeThickness = (float) treeView.CheckBoxStrokeThickness;

				if (treeView.CheckBoxSize != 0)
				{
					treeNodeView.CheckBox.CheckedFillColor = treeView.CheckedColor.ToUIColor();
				}

				treeNodeView.CheckBox.CheckedStrokeColor = treeView.CheckedColor.ToUIColor();
				treeNodeView.ContentView.AddChildView(treeNodeView.CheckBox);
			}

		}


		#endregion
	}
}
