using System.Linq;
using Syncfusion.TreeView.Engine;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;
using SolnoDor = Syncfusion.iOS.TreeView.SolnoDor;

namespace Syncfusion.XForms.iOS.TreeView
{
    /// <summary>
    /// Hands the Forms control's adapter, data and templates to the native tree view.
    /// </summary>
    public partial class TreeViewRenderer
    {
        /// <summary>
        /// Gives the native tree view the Forms control's adapter, or a new Forms adapter when the
        /// control has none.
        /// </summary>
        void EnsureTreeViewAdapter(SolnoDor nativeTreeView)
        {
            if (nativeTreeView == null)
                return;
            var adapter = this.Element.TreeViewAdapter as Syncfusion.iOS.TreeView.TreeViewAdapter ?? nativeTreeView.TreeViewAdapter ?? new FormsTreeViewAdapter();
            nativeTreeView.FormsTreeView = this.Element;
            nativeTreeView.Adapter = adapter;
            if (this.Element.TreeViewAdapter != adapter)
                this.Element.TreeViewAdapter = adapter;
        }

        /// <summary>
        /// Hands the Forms control's data, templates and selection settings to the native view, and
        /// the native view to the Forms control for the calls it passes on.
        /// </summary>
        void UpdateFormsDataToNativeView(SolnoDor nativeTreeView)
        {
            this.Element.NativeTreeView = nativeTreeView;
            // The items source comes before the selection, as a new source clears the selection.
            nativeTreeView.Nodes = this.Element.Nodes;
            nativeTreeView.ItemsSource = this.Element.ItemsSource;
            nativeTreeView.ItemTemplate = this.Element.ItemTemplate;
            nativeTreeView.ExpanderTemplate = this.Element.ExpanderTemplate;
            nativeTreeView.ItemHeight = this.Element.ItemHeight;
            nativeTreeView.ExpanderPosition = this.Element.ExpanderPosition;
            nativeTreeView.ExpandActionTarget = this.Element.ExpandActionTarget;
            nativeTreeView.AutoExpandMode = this.Element.AutoExpandMode;
            nativeTreeView.SelectionMode = this.Element.SelectionMode;
            nativeTreeView.SelectedItems = this.Element.SelectedItems;
            nativeTreeView.ActualVisual = this.Element.Visual;
        }

        /// <summary>
        /// Hands a later change of the Forms control's data or templates to the native view.
        /// </summary>
        void OnFormsDataChanged(string propertyName)
        {
            if (propertyName == Syncfusion.XForms.TreeView.SolnoDor.ItemsSourceProperty.PropertyName)
                Control.ItemsSource = this.Element.ItemsSource;
            else if (propertyName == Syncfusion.XForms.TreeView.SolnoDor.NodesProperty.PropertyName)
                Control.Nodes = this.Element.Nodes;
            else if (propertyName == Syncfusion.XForms.TreeView.SolnoDor.ItemTemplateProperty.PropertyName)
            {
                Control.ItemTemplate = this.Element.ItemTemplate;
                Control.LayoutManager.ResetTreeViewItems();
                Control.RefreshTreeNodeContainer();
            }
        }
    }

    /// <summary>
    /// Maps a Forms flow direction to the iOS semantic content attribute.
    /// </summary>
    static class FlowDirectionExtensions
    {
        internal static UISemanticContentAttribute ChangeSemanticDirection(this VisualElement element)
        {
            return element.FlowDirection == FlowDirection.RightToLeft ? UISemanticContentAttribute.ForceRightToLeft : element.FlowDirection == FlowDirection.LeftToRight ? UISemanticContentAttribute.ForceLeftToRight : UISemanticContentAttribute.Unspecified;
        }
    }
}
