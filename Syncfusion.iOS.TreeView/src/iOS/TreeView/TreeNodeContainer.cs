using CoreGraphics;
using System;
using UIKit;
using Xamarin.Forms;
using Syncfusion.TreeView.Engine;
using Syncfusion.XForms.TreeView;


#if __UNIFIED__
using Foundation;
#else
using MonoTouch.Foundation;
#endif

namespace Syncfusion.iOS.TreeView
{
    [Foundation.Preserve(AllMembers = true)]
    internal partial class TreeNodeContainer:TreeNodesContainerBase
    {
        bool needtoRefresh = false;

        private double previousSize;
        private double previousScrollviewSize;
   
        public TreeNodeContainer()
        {

        }

        public override void LayoutSubviews()
        {
            if (this.TreeViewHandler != null && this.TreeViewHandler.View != null)
            {
                CGRect boundingBox = this.TreeViewHandler.LayoutManager.ScrollViewer.BoundingBox;
                int firstheight = !TreeViewHandler.View.IsLastNodeVisible?(int)this.TreeViewHandler.Bounds.Height:((int)this.TreeViewHandler.Bounds.Height - 50);

                int rheight = !TreeViewHandler.View.IsLastNodeVisible ? (int)this.TreeViewHandler.Bounds.Height : ((int)this.TreeViewHandler.Bounds.Height - 50);
                double height = !this.TreeViewHandler.View.IsLastNodeVisible ? this.TreeViewHandler.Bounds.Height : this.TreeViewHandler.Bounds.Height - 50;
                if (this.TreeViewHandler.AdjustScrollViewOffset)
                {
                    base.LayoutSubviews();
                    this.TreeViewHandler.AdjustScrollViewOffset = false;
                }
                if (this.TreeViewHandler.IsInvalidate)
                {
                    needtoRefresh = true;
                    this.TreeViewHandler.IsInvalidate = false;
                    return;
                }
                if (needtoRefresh || this.TreeViewHandler.View.TreeViewNodes.VisibleNodesCollection.Count == 0)
                {
                    if (!TreeViewHandler.IsTreeViewAdaptive)
                    {
                        this.ShowTreeNodes();
                    }
                    needtoRefresh = false;
                }
                else if (boundingBox.ValueAt<int>(3) != firstheight)
                {
                    this.ShowTreeNodes();
                }
                else if (this.ChildViews.Count == 0)
                {
                    this.Add();
                    this.ShowTreeNodes();
                }
                this.OnMeasureTreeNodeContainer(this.TreeViewHandler.Bounds.Width, height);
            }
        }

        void TreeNodeContainer_Scrolled(object sender, EventArgs e)
        {

        }

        void OnMeasureTreeNodeContainer(double width, double height)
        {
            var treeview = this.TreeViewHandler as SolnoDor;
            (treeview.ActualVisual as VisualElement)?.Measure(width, height,MeasureFlags.None);
        }

    }
}
