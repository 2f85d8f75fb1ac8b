/*
 * Connects the Xamarin.Forms tree view element to a native iOS tree view and keeps the two in
 * step. OnElementChanged creates the native control once, copies the element's settings into it
 * through UpdateFormsPropertiesToNativeView, and subscribes to the element's PropertyChanged.
 * Later changes arrive at OnElementPropertyChanged, which either ensures the adapter or passes the
 * property name to OnFormsDataChanged. The handler is removed when the element is replaced and on
 * dispose. Two export attributes register this renderer for the default visual and the Material
 * subclass for the Material visual.
 */
using CoreGraphics;
using Foundation;
using Syncfusion.iOS.TreeView;
using Syncfusion.XForms.TreeView;
using System.ComponentModel;
using System.Drawing;
using System.Runtime;
using System.Runtime.CompilerServices;
using ObjCRuntime;
using Syncfusion.XForms.iOS.TreeView;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;
using XColor = Xamarin.Forms.Color;
using XFlowDirection = Xamarin.Forms.FlowDirection;

[assembly: ExportRendererAttribute(typeof(Syncfusion.XForms.TreeView.SolnoDor), typeof(TreeViewRenderer))]
[assembly: ExportRendererAttribute(typeof(Syncfusion.XForms.TreeView.SolnoDor), typeof(MaterialTreeViewRenderer), new[] { typeof(VisualMarker.MaterialVisual) })]
namespace Syncfusion.XForms.iOS.TreeView
{
    /// <summary>
    /// Renders the tree view control with the native iOS tree view.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public partial class TreeViewRenderer : Xamarin.Forms.Platform.iOS.ViewRenderer<Syncfusion.XForms.TreeView.SolnoDor, Syncfusion.iOS.TreeView.SolnoDor>
    {
        /// <summary>
        /// The actual visual
        /// </summary>
        protected IVisual actualVisual;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewRenderer" /> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeViewRenderer()
        {

        }
        #endregion

        #region Overrides
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LayoutSubviews()
        {
            if(this.NativeView != null)
            {
                // The native tree view's frame is made equal to the renderer's frame before the
                // base layout runs.
                this.NativeView.Frame = this.Frame;
            }
            base.LayoutSubviews();
        }

        /// <summary>
        /// Method to set the values of renderer and the treeview level properties to treeview
        /// </summary>
        /// <param name="nativeTreeView">native treeview</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateFormsPropertiesToNativeView(ref Syncfusion.iOS.TreeView.SolnoDor nativeTreeView)
        {
            // Nothing is copied until a native view exists. The ref parameter is read but not
            // reassigned.
            if (this.NativeView == null)
                return;
            nativeTreeView.AutoExpandOnNodeAdd = this.Element.AutoExpandOnNodeAdd;
            nativeTreeView.AllowExpandOnKeyDown = this.Element.AllowExpandOnKeyDown;
            nativeTreeView.AllowAutoScroll = this.Element.AllowAutoScroll;
            nativeTreeView.AllowExpandOnDoubleTap = this.Element.AllowExpandOnDoubleTap;
            nativeTreeView.AllowRollBackOnCancel = this.Element.AllowRollBackOnCancel;
            nativeTreeView.ChildPropertyName = this.Element.ChildPropertyName;
            nativeTreeView.ExpanderWidth = (float)this.Element.ExpanderWidth;
            // Both enum casts here and for ExpanderDisplayMode go by numeric value, so the Forms
            // and native members must share their numbers.
            nativeTreeView.FlowDirection = (Syncfusion.iOS.TreeView.FlowDirection)this.Element.FlowDirection;
            nativeTreeView.EnableDynamicHeight = this.Element.EnableDynamicHeight;
            nativeTreeView.HasSiblings = this.Element.HasSiblings;
            nativeTreeView.HasStableChildrens = this.Element.HasStableChildrenCollection;
            nativeTreeView.IndentWidth = (float)this.Element.IndentWidth;
            // The adapter must exist from here on, because the next lines set the animation
            // duration, hover color and expander color on nativeTreeView.TreeViewAdapter.
            EnsureTreeViewAdapter(nativeTreeView);
            nativeTreeView.TreeViewAdapter.AnimationDuration = this.Element.AnimationDuration;
            nativeTreeView.TouchEffectColor = this.Element.TouchEffectColor.ToUIColor();
            nativeTreeView.ShowTouchEffect = this.Element.ShowTouchEffect;
            nativeTreeView.TreeViewAdapter.HoverEffectColor = this.Element.HoverEffectColor.ToUIColor();
            nativeTreeView.TreeViewAdapter.ExpanderActiveColor = this.Element.ExpanderActiveColor.ToUIColor();
            nativeTreeView.ExpanderDisplayMode = (Syncfusion.iOS.TreeView.ExpanderDisplayMode)this.Element.ExpanderDisplayMode;
            // Data settings are pushed after the visual settings, through
            // UpdateFormsDataToNativeView.
            UpdateFormsDataToNativeView(nativeTreeView);
            // The native frame is then taken from the element's current Forms frame, converted to
            // a RectangleF.
            this.NativeView.Frame = this.Element.Frame.ToRectangleF();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnElementChanged(ElementChangedEventArgs<Syncfusion.XForms.TreeView.SolnoDor> e)
        {
            base.OnElementChanged(e);

            // Detaching from the old element stops its property changes from reaching a renderer
            // now bound to another element.
            if (e.OldElement != null)
                e.OldElement.PropertyChanged -= OnElementPropertyChanged;

            if (e.NewElement != null)
            {
                // The native control is created only once. A renderer reused for a new element
                // keeps its control and only copies the settings again.
                if (Control == null)
                {
                    var nativeTreeView = new Syncfusion.iOS.TreeView.SolnoDor();

                    SetNativeControl(nativeTreeView);
                }

                var treeView = this.Control;
                UpdateFormsPropertiesToNativeView(ref treeView);
                // The subscription comes after the first full copy, so later handling starts from
                // a native view that already holds the element's values.
                this.Element.PropertyChanged += OnElementPropertyChanged;
            }
        }

        /// <summary>
        /// Method to handle property changed for renderer
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // A change of the adapter property is handled by EnsureTreeViewAdapter alone, and the
            // method returns before the general data update.
            if (e.PropertyName == Syncfusion.XForms.TreeView.SolnoDor.TreeViewAdapterProperty.PropertyName)
            {
                EnsureTreeViewAdapter(Control);
                return;
            }
            // Other changes are ignored until the element, the native view and the element's
            // adapter all exist.
            if (this.Element == null || NativeView == null || this.Element.TreeViewAdapter == null)
                return;
            OnFormsDataChanged(e.PropertyName);

            // A flow direction change also updates the native view's semantic content attribute,
            // after the general data handling.
            if (e.PropertyName == VisualElement.FlowDirectionProperty.PropertyName)
            {
                NativeView.SemanticContentAttribute = this.Element.ChangeSemanticDirection();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Only the disposing path unsubscribes from the element.
            if (disposing && this.Element != null)
                this.Element.PropertyChanged -= OnElementPropertyChanged;
            base.Dispose(disposing);
        }

        #endregion

    }

    /// <summary>
    /// Registered for the Material visual. It adds no behavior to the base renderer.
    /// </summary>
    class MaterialTreeViewRenderer : TreeViewRenderer
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialTreeViewRenderer" /> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaterialTreeViewRenderer() : base()
        {

        }

        #endregion

    }

    /// <summary>
    /// Entry point to initialize the tree view renderer.
    /// </summary>
    public static class SolnoDorRenderer
    {
        /// <summary>
        /// The body is empty, so calling Init does no work here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init()
        {
        }
    }
}
