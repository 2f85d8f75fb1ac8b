using System.Collections.Generic;
using Syncfusion.TreeView.Engine;
using Syncfusion.XForms.TreeView;
using UIKit;

namespace Syncfusion.iOS.TreeView
{
	/// <summary>
	/// The adapter's settings and the calls the tree view and its Forms control hand to it.
	/// </summary>
	public partial class TreeViewAdapter
	{
		#region Fields

		internal int currentViewPosition = -1;

		internal int hOffset;

		#endregion

		#region Properties

		public double AnimationDuration { get; set; }

		public UIColor HoverEffectColor { get; set; }

		public UIColor ExpanderActiveColor { get; set; }

		public UIColor TextColor { get; set; } = new UIColor(0, 0, 0, 1);

		public UIColor TextSelectedColor { get; set; } = new UIColor(1, 1, 1, 1);

		/// <summary>
		/// Gets or sets the alpha a pressed part of a row is dimmed to.
		/// </summary>
		public double TransparencyForPressedState { get; set; } = 0.5;

		internal bool CellSelectedDisabled { get; set; }

		internal bool IsChildRowContentHeightLoaded { get; set; }

		/// <summary>
		/// Gets or sets the node view the generator fills a row through.
		/// </summary>
		internal UIView TreeNodeView { get; set; } = new TreeNodeView();

		/// <summary>
		/// Gets or sets the cell whose views are being recycled.
		/// </summary>
		internal UICollectionViewCell NativeView { get; set; }

		internal List<TreeViewItemInfoBase> ItemInfoViewPool { get; } = new List<TreeViewItemInfoBase>();

		internal List<UIView> RecycledViews { get; } = new List<UIView>();

		internal ItemGenerator ItemGenerator
		{
			get { return TreeView.ItemGenerator; }
		}

		internal BackgroundManager BackgroundManager { get; } = new BackgroundManager();

		internal Virtualizing Virtualizing { get; } = new Virtualizing();

		/// <summary>
		/// Gets the number of rows shown.
		/// </summary>
		internal int RowCount
		{
			get { return TreeView.LayoutManager.ItemInfo.Count; }
		}

		/// <summary>
		/// Gets the row view at the row index.
		/// </summary>
		internal UIView this[int index]
		{
			get { return TreeView.LayoutManager.ItemInfo[index].Element; }
		}

		#endregion

		#region Methods

		internal TreeViewNode GetTreeViewNodeAtIndex(int index)
		{
			return TreeView.LayoutManager.ItemInfo[index].Node;
		}

		/// <summary>
		/// Tells whether pressing the part of a row dims it: only while no touch effect is shown.
		/// </summary>
		internal bool NeedToDisableEffect(PressedGesture pressedGesture)
		{
			return !TreeView.ShowTouchEffect;
		}

		internal void RecycleView(UIView view)
		{
			view.RemoveFromSuperview();
			RecycledViews.Add(view);
		}

		internal void RefreshItemInfo(TreeViewItemInfoBase itemInfo)
		{
			itemInfo.NeedToReloadNodeView = true;
			TreeView.LayoutManager.UpdateTreeViewItemSize(itemInfo);
		}

		internal void ExpandNode(TreeViewNode node)
		{
			TreeView.ExpandNode(node);
		}

		internal void CollapseNode(TreeViewNode node)
		{
			TreeView.CollapseNode(node);
		}

		internal void ExpandCollapseToLevel(int level, bool isExpand)
		{
			if (isExpand)
				TreeView.ExpandNodes(level);
			else
				TreeView.CollapseNodes(level);
		}

		internal void ExpandAll()
		{
			TreeView.ExpandAll();
		}

		internal void CollapseAll()
		{
			TreeView.CollapseAll();
		}

		internal void ResetTreeViewItems(bool canResetNodeView)
		{
			TreeView.RefreshTreeView(false, canResetNodeView);
		}

		/// <summary>
		/// Marks the rows for their content height to be measured again.
		/// </summary>
		internal void SetChildRowContentHeight(bool canReset)
		{
			if (canReset && TreeView.LayoutManager != null)
				foreach (var itemInfo in TreeView.LayoutManager.ItemInfo)
					itemInfo.NeedToReloadNodeView = true;
		}

		internal void MeasureContentInternal(double width, double height)
		{
			IsChildRowContentHeightLoaded = width > 0 && height > 0;
		}

		internal void UpdateTreeViewItem(TreeViewItemInfo itemInfo, SolnoDor treeView, TreeNodeView treeNodeView, Xamarin.Forms.DataTemplate expanderTemplate, Xamarin.Forms.DataTemplate itemTemplate)
		{
			RefreshExpanderAndContentView(itemInfo, treeView, expanderTemplate, itemTemplate);
		}

		internal void UpdateTreeViewItemSize(TreeViewItemInfoBase itemInfo, CoreGraphics.CGSize size, UIView panel)
		{
			if (panel != null)
				panel.Frame = new CoreGraphics.CGRect(panel.Frame.X, panel.Frame.Y, size.Width - panel.Frame.X, size.Height);
		}

		#endregion
	}

	/// <summary>
	/// Paints a row's background after its state.
	/// </summary>
	internal class BackgroundManager
	{
		internal void UpdateItemBackground(TreeViewItemInfoBase itemInfo)
		{
			if (itemInfo.Element != null)
				itemInfo.Element.BackgroundColor = itemInfo.BackgroundColor;
		}
	}

	/// <summary>
	/// Keeps the rows that must be generated again.
	/// </summary>
	internal class Virtualizing
	{
		internal List<TreeViewItemInfoBase> DirtyList { get; } = new List<TreeViewItemInfoBase>();

		internal void UpdateTreeViewItem(TreeViewItemInfoBase itemInfo, int itemIndex, ItemType itemType, TreeViewNode itemData)
		{
			itemInfo.ItemIndex = itemIndex;
			itemInfo.ItemType = itemType;
			itemInfo.Node = itemData;
			itemInfo.NeedToReloadNodeView = true;
			DirtyList.Remove(itemInfo);
		}
	}
}
