/*
 * Supplies a tree view adapter that builds each node's expander and content views from
 * Xamarin.Forms templates. When an item has a template, the host UIView is cleared and the
 * template's bound content is added as a Forms view tied to the item's tree view and index.
 * Without an expander template, the base adapter builds the expander. Without a content template,
 * the tree view's default view is used. Exceptions from either step go to the registered
 * ITreeViewDependencyService and are not thrown on.
 */
using System;
using Syncfusion.iOS.TreeView;
using Syncfusion.GridCommon.ScrollAxis;
using Xamarin.Forms;
using Syncfusion.XForms.TreeView;
using CoreGraphics;
using Syncfusion.TreeView.Engine;
using System.Runtime;
using System.Runtime.CompilerServices;
using UIKit;
using SolnoDor = Syncfusion.iOS.TreeView.SolnoDor;

namespace Syncfusion.XForms.iOS.TreeView
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    class FormsTreeViewAdapter : Syncfusion.iOS.TreeView.TreeViewAdapter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormsTreeViewAdapter() : base()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void RefreshExpanderAndContentView(TreeViewItemInfoBase itemInfoBase, SolnoDor treeView, DataTemplate expanderTemplate, DataTemplate itemTemplate)
        {
            // Only forwards to the base; this adapter differs in the two update hooks below.
            base.RefreshExpanderAndContentView(itemInfoBase, treeView, expanderTemplate, itemTemplate);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UpdateExpanderView(UIView view, TreeViewItemInfoBase itemInfo)
        {
            try
            {
                if (itemInfo.ExpanderTemplate != null)
                {
                    // Clearing first keeps a single generated view in the host when a reused view
                    // is bound again.
                    view.RemoveView();
                    // The result is cast with as, so a template whose root is not a Forms View
                    // yields null here.
                    var formsView = itemInfo.ExpanderTemplate.CreateAndBindContent(itemInfo) as Xamarin.Forms.View;
                    view.AddFormsView(formsView, itemInfo.TreeView, itemInfo.ItemIndex);
                }
                else
                {
                    view.RemoveView();
                    // The host is cleared before the base builds its expander, so template content
                    // from an earlier bind does not remain.
                    base.UpdateExpanderView(view, itemInfo);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported under a fixed source name and are not passed to the
                // caller.
                Xamarin.Forms.DependencyService.Get<ITreeViewDependencyService>().HandleException("TreeViewAdapter_UpdateExpanderView", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UpdateContentView(UIView view, TreeViewItemInfoBase itemInfo)
        {
            try
            {
                if (itemInfo.ContentViewTemplate != null)
                {
                    view.RemoveView();

                    var content = itemInfo.ContentViewTemplate.CreateAndBindContent(itemInfo) as Xamarin.Forms.View;
                    view.AddFormsView(content, itemInfo.TreeView, itemInfo.ItemIndex);
                }
                else
                {
                    view.RemoveView();
                    // Without a content template, the default view held by the adapter's tree view
                    // is added, with the same index as the template path.
                    var content = itemInfo.TreeView.TreeViewAdapter.TreeView.DefaultView;
                    view.AddFormsView(content, itemInfo.TreeView, itemInfo.ItemIndex);
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<ITreeViewDependencyService>().HandleException("TreeViewAdapter_UpdateContentView", ex);
            }
        }
    }
}
