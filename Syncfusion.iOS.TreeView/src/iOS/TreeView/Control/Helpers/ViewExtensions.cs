using System;
using CoreGraphics;
using Syncfusion.XForms.TreeView;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// Hosts Forms views and child views in the native views of a row.
    /// </summary>
    internal static class ViewExtensions
    {
        internal static void AddChildView(this UIView view, UIView child)
        {
            child.Frame = view.Bounds;
            view.AddSubview(child);
        }

        /// <summary>
        /// Hosts the Forms view through its renderer; a view without a binding context gets the
        /// one of the row at the index.
        /// </summary>
        internal static void AddFormsView(this UIView view, Xamarin.Forms.View formsView, SolnoDor treeView, int itemIndex)
        {
            if (formsView == null)
                return;
            if (formsView.BindingContext == null && itemIndex >= 0 && itemIndex < treeView.LayoutManager.ItemInfo.Count)
                formsView.BindingContext = GetBindingContext(treeView.LayoutManager.ItemInfo[itemIndex]);
            var renderer = Platform.CreateRenderer(formsView);
            renderer.NativeView.Frame = view.Bounds;
            view.AddSubview(renderer.NativeView);
        }

        /// <summary>
        /// Removes the views hosted in the view.
        /// </summary>
        internal static void RemoveView(this UIView view)
        {
            foreach (var child in view.Subviews)
                child.RemoveFromSuperview();
        }

        /// <summary>
        /// Creates the template's view and binds it to the row's node or item.
        /// </summary>
        internal static object CreateAndBindContent(this DataTemplate template, TreeViewItemInfoBase itemInfo)
        {
            var content = template is DataTemplateSelector selector ? selector.SelectTemplate(itemInfo.Node.Content, itemInfo.TreeView.FormsTreeView).CreateContent() : template.CreateContent();
            if (content is ViewCell cell)
                content = cell.View;
            if (content is BindableObject bindable)
                bindable.BindingContext = GetBindingContext(itemInfo);
            return content;
        }

        /// <summary>
        /// Gets the value of the rectangle's part at the index: X, Y, width, height.
        /// </summary>
        internal static T ValueAt<T>(this CGRect rect, int index)
        {
            var values = new[] { rect.X, rect.Y, rect.Width, rect.Height };
            return (T)Convert.ChangeType(values[index], typeof(T));
        }

        private static object GetBindingContext(TreeViewItemInfoBase itemInfo)
        {
            var formsTreeView = itemInfo.TreeView.FormsTreeView;
            if (formsTreeView != null && formsTreeView.ItemTemplateContextType == ItemTemplateContextType.Node)
                return itemInfo.Node;
            return itemInfo.Node.Content;
        }
    }
}
