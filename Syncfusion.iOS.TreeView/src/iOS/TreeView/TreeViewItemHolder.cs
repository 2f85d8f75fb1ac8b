/*
 * A collection view cell that wraps one TreeViewItem. AddChildView rebuilds that item's child view
 * from a TreeNodeView: it removes the parts left by earlier node views, then adds the selection
 * background, the check box, the content view (carrying over any effects view) and the expander.
 * Each later AddSubview goes on top of the ones before it.
 */
using System;
using Syncfusion.TreeView.Engine;
using Foundation;
using UIKit;
using CoreGraphics;
using System.Linq;
using Syncfusion.XForms.TreeView;
using Xamarin.Forms.Platform.iOS;

namespace Syncfusion.iOS.TreeView
{
	[Preserve(AllMembers = true)]
	internal partial class TreeViewItemHolder : UICollectionViewCell
	{
		#region Constructor

		public TreeViewItemHolder(TreeViewItem treeViewItem)
			: base()
		{
			this.ChildView = treeViewItem;
		}

		#endregion

		#region UIView
		
		public override void LayoutSubviews()
		{
			base.LayoutSubviews();
		}

		#endregion

		#region Public Methods

		internal void AddChildView(TreeNodeView treeNodeView)
		{
			var childView = (this.ChildView as TreeViewItem).ChildItem;

			// The effects view is found before the old parts are removed so that it can be moved
			// into the new content view.
			var effectsView = ((Effects.SfEffectsView)(childView as TreeNodeView).Parent)
				.Host.Subviews.FirstOrDefault(p => p is Syncfusion.iOS.Effects.EffectsView);

			if (childView != null)
			{
				// Removes the expander, check box and content view of each TreeNodeView already in
				// the child view, so the rows of a reused cell do not pile up.
				foreach (var item in childView.Subviews)
				{
					if (item is TreeNodeView)
					{
						TreeNodeView cItem = item as TreeNodeView;

						if (cItem.Expander != null)
							cItem.Expander.RemoveFromSuperview();
						if (cItem.CheckBox != null)
							cItem.CheckBox.RemoveFromSuperview();
						if (cItem.ContentView != null)
							cItem.ContentView.RemoveFromSuperview();
					}
				}

				if (childView.Subviews.Contains(treeNodeView))
					treeNodeView.RemoveFromSuperview();
			}

			if (TreeView.SelectionBackgroundView != null)
				childView.AddSubview(treeNodeView.SelectionBackgroundWrapper);

			// The Contains checks keep a part from being added twice when the same node view is
			// applied again.
			if (treeNodeView.CheckBox != null)
			{
				if (!childView.Subviews.Contains(treeNodeView.CheckBox))
					childView.AddSubview(treeNodeView.CheckBox);
			}

			//If any effects view applied ,need to add's effect view in childview
			if (effectsView != null)
			{
				// Moves the effects view into the new content view and makes that content view its
				// host.
				treeNodeView.ContentView.AddSubview(effectsView);
				Effects.SfEffectsView.SetHostUsingEffectiveParent(treeNodeView.ContentView);
			}

			if (!childView.Subviews.Contains(treeNodeView.ContentView))
				childView.AddSubview(treeNodeView.ContentView);


			if (!childView.Subviews.Contains(treeNodeView.Expander))
			{
				childView.AddSubview(treeNodeView.Expander);
			}
		}

		#endregion

	}
}
