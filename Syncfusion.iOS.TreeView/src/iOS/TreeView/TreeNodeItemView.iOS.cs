/*
 * Hosts one node's expander and content views in a UIView and turns touches on them into tree view
 * touch events. Setting ExpanderView or ContentView replaces the old subview. LayoutSubviews hides
 * the node while its frame is empty, puts the expander at the left at the tree view's expander
 * width, and gives the content the remaining width. When templates are set, the Forms renderers
 * inside those views get MeasureInvalidated handlers that ask the adapter to refresh the item
 * info. Gesture recognizers on the content, the expander or their clickable subviews feed
 * ProcessTreeViewTouchEvents. That method targets the item, updates pressed state and alpha, and
 * raises touch events by gesture state.
 */
using System;
using Foundation;
using CoreGraphics;
using Syncfusion.XForms.TreeView;
using UIKit;
using System.Runtime;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;

namespace Syncfusion.iOS.TreeView
{
    /// <summary>    
    /// Represents the view of a node, which hosts the expander view and the content view.
    /// </summary>
    [Foundation.Preserve(AllMembers = true)]
    public partial class TreeNodeView : UIView
    {
        #region Fields

        /// <summary>
        /// Set again for each clickable expander subview, so after a loop it holds the last
        /// recognizer created.
        /// </summary>
        private UITapGestureRecognizer expanderviewtapGestureRecognizer = null;

        /// <summary>
        /// The three content recognizer fields hold only the recognizers attached to the content
        /// view itself. Those added to content subviews are locals and are not kept.
        /// </summary>
        private UITapGestureRecognizer contentviewtapGestureRecognizer = null;

        private UITapGestureRecognizer contentviewdoubletapGestureRecognizer = null;

        private UILongPressGestureRecognizer contentviewlongPressGestureRecognizer = null;

        private UIView expanderView;

        private UIView contentView;

        /// <summary>
        /// Item whose node this view shows. ItemGenerator.UpdateNodeItem sets it through the
        /// adapter's shared TreeNodeView. It is cleared when an item's index becomes -1, and on
        /// dispose.
        /// </summary>
        private TreeViewItemInfoBase treeViewItemInfo;

        /// <summary>
        /// Writable only through ExpanderTemplate. A non-null value turns on the expander handler
        /// wiring in LayoutSubviews, WireMeasureInvalidateEvent and UnWireMeasureInvalidateEvent.
        /// </summary>
        private Xamarin.Forms.DataTemplate expanderTemplate;

        private Xamarin.Forms.DataTemplate contentTemplate;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreeNodeView()
        {
            // Enabled here as well, because a host that ignored touches would keep them from the
            // recognizers on its subviews.
            this.UserInteractionEnabled = true;
        }

        #region Public Properties
        /// <summary>
        /// Get and Set property for Expanderview.
        /// </summary>
        /// <value>Expander View.</value>
        public virtual UIView ExpanderView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.expanderView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The previous expander is removed from this view before the new one is added, so
                // this property keeps at most one expander attached.
                if (this.expanderView != null)
                {
                    this.expanderView.RemoveFromSuperview();
                    this.expanderView = null;
                }
                this.expanderView = value;
                this.AddSubview(this.expanderView);
            }
        }

        /// <summary>
        /// Get and Set property for ContentView.
        /// </summary>
        /// <value>content View.</value>
        public virtual UIView ContentView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.contentView;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // As with the expander, the old content view is detached before the new one is
                // stored and added.
                if (this.contentView != null)
                {
                    this.contentView.RemoveFromSuperview();
                    this.contentView = null;
                }
                this.contentView = value;
                this.AddSubview(this.contentView);
            }
        }

        /// <summary>
        /// Set property for the item info of the node.
        /// </summary>
        /// <value>Item info.</value>
        internal TreeViewItemInfoBase TreeViewItemInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.treeViewItemInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.treeViewItemInfo = value;
            }
        }

        internal Xamarin.Forms.DataTemplate ExpanderTemplate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.expanderTemplate = value;
            }
        }

        internal Xamarin.Forms.DataTemplate ContentViewTemplate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.contentTemplate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.contentTemplate = value;
            }
        }

        #endregion

        #region LayoutSubviews

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LayoutSubviews()
        {
            // An empty frame hides the node and skips the rest of the layout. A non-empty frame
            // shows it again.
            if (this.Frame == CGRect.Empty)
            {
                this.Hidden = true;
                return;
            }
            else
            {
                this.Hidden = false;
            }
            if (expanderView != null)
            {
                // The expander takes the tree view's expander width at the start of the node; the
                // content offset below uses that width.
                expanderView.Frame = new CGRect(0, 0, this.treeViewItemInfo?.TreeView?.ExpanderViewWidth ?? 0, this.Frame.Height);
            }

            if (this.contentView != null)
            {
                // Content starts after the expander. For example, a 300-wide frame with a 40-wide
                // expander gives content X 40 and width 260.
                if (this.expanderView != null)
                    this.contentView.Frame = new CGRect(this.expanderView.Frame.Width, 0, this.Frame.Width - this.expanderView.Frame.Width, this.Frame.Height);
                else
                    this.contentView.Frame = new CGRect(0, 0, this.Frame.Width, this.Frame.Height);
            }

            // Each handler is removed before it is added, so repeated layouts leave each Forms
            // element with a single FormsView_MeasureInvalidated subscription. The expander's
            // subviews are read without a null check, so a set template requires a set expander
            // view.
            if (expanderTemplate != null)
            {
                for (int i = 0; i < expanderView.Subviews.Length; i++)
                {
                    var renderer = expanderView.Subviews[i] as Xamarin.Forms.Platform.iOS.IVisualElementRenderer;
                    if (renderer?.Element != null)
                    {
                        renderer.Element.MeasureInvalidated -= FormsView_MeasureInvalidated;
                        renderer.Element.MeasureInvalidated += FormsView_MeasureInvalidated;
                    }
                }
            }

            // Same wiring for the content renderers, keyed on ContentViewTemplate, which also
            // requires a set content view.
            if (ContentViewTemplate != null)
            {
                for (int i = 0; i < contentView.Subviews.Length; i++)
                {
                    var renderer = contentView.Subviews[i] as Xamarin.Forms.Platform.iOS.IVisualElementRenderer;
                    if (renderer?.Element != null)
                    {
                        renderer.Element.MeasureInvalidated -= FormsView_MeasureInvalidated;
                        renderer.Element.MeasureInvalidated += FormsView_MeasureInvalidated;
                    }
                }
            }
            base.LayoutSubviews();
            // The autoresizing mask is reapplied after each layout, so the node view stretches
            // with its superview.
            this.AutoresizingMask = UIViewAutoresizing.FlexibleWidth | UIViewAutoresizing.FlexibleHeight;
        }

        #endregion

        /// <summary>
        /// Method to update the text color
        /// </summary>
        /// <param name="isSelected"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateTextColor(bool isSelected)
        {
            // Only a content view that is a UILabel is recolored; templated or other content keeps
            // its color. The colors come from the item's tree view adapter, so TreeViewItemInfo
            // must be set.
            if (this.contentView as UILabel != null)
            {
                (this.contentView as UILabel).TextColor = isSelected ? this.treeViewItemInfo.TreeView.TreeViewAdapter.TextSelectedColor : this.treeViewItemInfo.TreeView.TreeViewAdapter.TextColor;
            }
        }

        #region private method
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void FormsView_MeasureInvalidated(object sender, EventArgs e)
        {
            // The item to refresh comes from the sender's BindingContext and can differ from the
            // item this view holds. The refresh runs only when the held item's tree view element
            // has dynamic height turned off.
            var treeviewItemInfo = ((sender as Xamarin.Forms.BindableObject).BindingContext as TreeViewItemInfoBase);
            if (treeviewItemInfo != null && !this.treeViewItemInfo.TreeView.Element.EnableDynamicHeight)
            {
                this.treeViewItemInfo.TreeView.TreeViewAdapter.RefreshItemInfo(treeviewItemInfo);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void WireMeasureInvalidateEvent()
        {
            // Uses the same remove-then-add pattern as LayoutSubviews, so calling it again adds no
            // second subscription.
            if (expanderTemplate != null && expanderTemplate is Xamarin.Forms.DataTemplate)
            {
                for (int i = 0; i < expanderView.Subviews.Length; i++)
                {
                    var renderer = expanderView.Subviews[i] as Xamarin.Forms.Platform.iOS.IVisualElementRenderer;
                    if (renderer?.Element != null)
                    {
                        renderer.Element.MeasureInvalidated -= FormsView_MeasureInvalidated;
                        renderer.Element.MeasureInvalidated += FormsView_MeasureInvalidated;
                    }
                }
            }

            if (ContentViewTemplate != null && ContentViewTemplate is Xamarin.Forms.DataTemplate)
            {
                for (int i = 0; i < contentView.Subviews.Length; i++)
                {
                    var renderer = contentView.Subviews[i] as Xamarin.Forms.Platform.iOS.IVisualElementRenderer;
                    if (renderer?.Element != null)
                    {
                        renderer.Element.MeasureInvalidated -= FormsView_MeasureInvalidated;
                        renderer.Element.MeasureInvalidated += FormsView_MeasureInvalidated;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UnWireMeasureInvalidateEvent()
        {
            // Removes the handlers that LayoutSubviews or WireMeasureInvalidateEvent attached.
            // ItemGenerator calls the wire and unwire pair around a node view rebuild of an
            // ensured item.
            if (expanderTemplate != null && expanderTemplate is Xamarin.Forms.DataTemplate)
            {
                for (int i = 0; i < expanderView.Subviews.Length; i++)
                {
                    var renderer = expanderView.Subviews[i] as Xamarin.Forms.Platform.iOS.IVisualElementRenderer;
                    if (renderer?.Element != null)
                        renderer.Element.MeasureInvalidated -= FormsView_MeasureInvalidated;
                }
            }

            if (ContentViewTemplate != null && ContentViewTemplate is Xamarin.Forms.DataTemplate)
            {
                for (int i = 0; i < contentView.Subviews.Length; i++)
                {
                    var renderer = contentView.Subviews[i] as Xamarin.Forms.Platform.iOS.IVisualElementRenderer;
                    if (renderer?.Element != null)
                        renderer.Element.MeasureInvalidated -= FormsView_MeasureInvalidated;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void AddNodeViewGestureRecognizer(TreeViewItemInfoBase treeViewItemInfo)
        {
            // Expander recognizers are added before content recognizers. The item info's type
            // decides whether the expander gets any.
            AddExpanderViewGestureRecognizer(treeViewItemInfo);
            AddContentViewGestureRecognizer();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddContentViewGestureRecognizer()
        {
            if (this.contentView != null)
            {
                // The content view itself and each clickable direct subview each get their own
                // tap, double-tap and long-press recognizers.
                if (IsClickableView(this.contentView))
                {
                    this.contentView.UserInteractionEnabled = true;
                    contentviewtapGestureRecognizer = new UITapGestureRecognizer(this.OnContentViewTapped);
                    contentviewtapGestureRecognizer.NumberOfTapsRequired = 1;
                    contentView.AddGestureRecognizer(contentviewtapGestureRecognizer);

                    contentviewdoubletapGestureRecognizer = new UITapGestureRecognizer(this.OnContentViewDoubleTapped);
                    contentviewdoubletapGestureRecognizer.NumberOfTapsRequired = 2;
                    contentView.AddGestureRecognizer(contentviewdoubletapGestureRecognizer);

                    contentviewlongPressGestureRecognizer = new UILongPressGestureRecognizer(OnContentViewLongPressed);
                    // A long press is recognized after 0.1 seconds. On the content view it does
                    // not delay touch delivery. The subview recognizers below do delay touches
                    // began and cancel touches in the view.
                    contentviewlongPressGestureRecognizer.MinimumPressDuration = 0.1;
                    contentviewlongPressGestureRecognizer.DelaysTouchesBegan = false;
                    contentView.AddGestureRecognizer(contentviewlongPressGestureRecognizer);
                }

                // Only direct subviews are checked, so nested descendants get no recognizers here.
                if (this.contentView.Subviews != null && this.contentView.Subviews.Length > 0)
                {
                    for (int i = 0; i < this.contentView.Subviews.Length; i++)
                    {
                        UIView subview = this.contentView.Subviews[i];

                        if (IsClickableView(subview))
                        {
                            UITapGestureRecognizer tapGestureRecognizer = new UITapGestureRecognizer(this.OnContentViewTapped);
                            tapGestureRecognizer.NumberOfTapsRequired = 1;
                            subview.AddGestureRecognizer(tapGestureRecognizer);

                            UITapGestureRecognizer doubletapGestureRecognizer = new UITapGestureRecognizer(this.OnContentViewDoubleTapped);
                            doubletapGestureRecognizer.NumberOfTapsRequired = 2;
                            subview.AddGestureRecognizer(doubletapGestureRecognizer);

                            UILongPressGestureRecognizer longPressGestureRecognizer = new UILongPressGestureRecognizer(OnContentViewLongPressed);
                            longPressGestureRecognizer.MinimumPressDuration = 0.1;
                            longPressGestureRecognizer.DelaysTouchesBegan = true;
                            longPressGestureRecognizer.CancelsTouchesInView = true;
                            subview.AddGestureRecognizer(longPressGestureRecognizer);
                        }

                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddExpanderViewGestureRecognizer(TreeViewItemInfoBase treeViewItemInfo)
        {
            // Only child and sub-child items get an expander recognizer. If the expander has
            // subviews, each clickable one gets its own tap recognizer that cancels touches in the
            // view. Otherwise the expander view itself gets one. Any other item type gets none.
            if ((treeViewItemInfo.ItemType == ItemType.ChildNode || treeViewItemInfo.ItemType == ItemType.SubChildNode) && expanderView.Subviews.Length > 0)
            {
                for (int i = 0; i < expanderView.Subviews.Length; i++)
                {
                    UIView subVIewView = this.expanderView.Subviews[i] as UIView;
                    if (IsClickableView(subVIewView))
                    {
                        expanderviewtapGestureRecognizer = new UITapGestureRecognizer(this.OnExpanderViewTapped);
                        expanderviewtapGestureRecognizer.CancelsTouchesInView = true;
                        subVIewView.AddGestureRecognizer(expanderviewtapGestureRecognizer);
                    }
                }
            }
            else if (treeViewItemInfo.ItemType == ItemType.ChildNode || treeViewItemInfo.ItemType == ItemType.SubChildNode)
            {
                if (IsClickableView(expanderView))
                {
                    this.expanderView.UserInteractionEnabled = true;
                    expanderviewtapGestureRecognizer = new UITapGestureRecognizer(this.OnExpanderViewTapped);
                    expanderView.AddGestureRecognizer(expanderviewtapGestureRecognizer);
                }
            }
        }
        #endregion

        #region Dispose
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The content view is removed and its stored recognizers are cleared whether or not it
            // has subviews. When it has subviews, any UILabel among them is disposed first.
            if (disposing && this.Handle != null)
            {
                if (this.contentView != null && this.contentView.Handle != null)
                {
                    if (this.contentView.Subviews.Length == 0)
                    {
                        this.contentView.RemoveFromSuperview();
                        // The three stored content recognizers are disposed together only when the
                        // double-tap field is set, and the fields are nulled in every case.
                        if (this.contentviewdoubletapGestureRecognizer != null)
                        {
                            this.contentviewtapGestureRecognizer.Dispose();
                            this.contentviewdoubletapGestureRecognizer.Dispose();
                            this.contentviewlongPressGestureRecognizer.Dispose();
                        }

                        this.contentviewtapGestureRecognizer = null;
                        this.contentviewdoubletapGestureRecognizer = null;
                        this.contentviewlongPressGestureRecognizer = null;

                    }
                    else
                    {
                        for (int i = 0; i < this.contentView.Subviews.Length; i++)
                        {
                            if (this.contentView.Subviews[i] is UILabel)
                            {
                                (this.contentView.Subviews[i] as UILabel).Dispose();
                            }
                        }

                        this.contentView.RemoveFromSuperview();
                        if (this.contentviewdoubletapGestureRecognizer != null)
                        {
                            this.contentviewtapGestureRecognizer.Dispose();
                            this.contentviewdoubletapGestureRecognizer.Dispose();
                            this.contentviewlongPressGestureRecognizer.Dispose();
                        }
                        this.contentviewtapGestureRecognizer = null;
                        this.contentviewdoubletapGestureRecognizer = null;
                        this.contentviewlongPressGestureRecognizer = null;
                    }
                }

                // The expander view is removed and its stored tap recognizer disposed in both
                // branches. The expander's subviews are left as they are.
                if (this.expanderView != null && this.expanderView.Handle != null)
                {
                    if (this.expanderView.Subviews.Length == 0)
                    {
                        this.expanderView.RemoveFromSuperview();
                        if (this.expanderviewtapGestureRecognizer != null)
                        {
                            this.expanderviewtapGestureRecognizer.Dispose();
                        }
                        this.expanderviewtapGestureRecognizer = null;
                    }
                    else
                    {
                        this.expanderView.RemoveFromSuperview();
                        if (this.expanderviewtapGestureRecognizer != null)
                        {
                            this.expanderviewtapGestureRecognizer.Dispose();
                        }
                        this.expanderviewtapGestureRecognizer = null;
                    }
                }

                // The item info is dropped here, not disposed. TreeViewItem.Dispose is where an
                // item info is disposed.
                if (this.treeViewItemInfo != null)
                    this.treeViewItemInfo = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Handling Gesture action
        /// <summary>
        /// Event raised when the expander view is tapped.
        /// </summary>  
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExpanderViewTapped(UITapGestureRecognizer gestureRecognizer)
        {
            var treeView = treeViewItemInfo.TreeView;
            // The tap is ignored once the item's tree view is gone or when the tree view has no
            // Touch handler. The content handlers below use the same two guards with their own
            // gesture kind.
            if (treeView == null)
                return;

            if (treeView.Touch != null)
            {
                this.ProcessTreeViewTouchEvents(isExpanderView: true, touchGesture: TouchGesture.Tapped, gestureRecognizer: gestureRecognizer);
            }
        }

        /// <summary>
        /// Event raised when the content view is tapped.
        /// </summary>  
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnContentViewTapped(UITapGestureRecognizer gestureRecognizer)
        {
            if (treeViewItemInfo.TreeView == null)
                return;

            if (treeViewItemInfo.TreeView.Touch != null)
            {
                this.ProcessTreeViewTouchEvents(isExpanderView: false, touchGesture: TouchGesture.Tapped, gestureRecognizer: gestureRecognizer);
            }
        }

        /// <summary>
        /// Event raised when the content view is double tapped.
        /// </summary>  
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnContentViewDoubleTapped(UITapGestureRecognizer gestureRecognizer)
        {
            if (treeViewItemInfo.TreeView == null)
                return;

            if (treeViewItemInfo.TreeView.Touch != null)
            {
                this.ProcessTreeViewTouchEvents(isExpanderView: false, touchGesture: TouchGesture.DoubleTapped, gestureRecognizer: gestureRecognizer);
            }
        }

        /// <summary>
        ///  Event raised when the content view is long pressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnContentViewLongPressed(UILongPressGestureRecognizer gestureRecognizer)
        {
            if (treeViewItemInfo.TreeView == null)
                return;

            if (treeViewItemInfo.TreeView.Touch != null)
            {
                this.ProcessTreeViewTouchEvents(isExpanderView: false, touchGesture: TouchGesture.LongPressed, gestureRecognizer: gestureRecognizer);
            }
        }

        #endregion

        #region Support Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSizeChanged(int width, int height)
        {
            if (this.Frame.Width > 0 && this.Frame.Height > 0)
            {
                this.treeViewItemInfo.NeedToReloadNodeView = true;
                this.LayoutSubviews();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessTreeViewTouchEvents(bool isExpanderView, TouchGesture touchGesture, UIGestureRecognizer gestureRecognizer)
        {
            var treeView = treeViewItemInfo.TreeView;
            // Target is set first, so each Raise call below applies to this item and records
            // whether the expander or the content was touched.
            treeView.Touch.Target(treeViewItemInfo, isExpanderView);
            // States with no case here, such as Changed during a long press, raise nothing.
            switch (gestureRecognizer.State)
            {
                // Possible and Failed states do nothing.
                case UIGestureRecognizerState.Possible:
                    break;
                // Began marks the node pressed and updates the item's visual state. If
                // NeedToDisableEffect returns true for the touched part, that part is dimmed to
                // the adapter's pressed transparency before TouchStart is raised.
                case UIGestureRecognizerState.Began:
                    this.treeViewItemInfo.Node.IsPressed = true;
                    treeViewItemInfo.TreeViewItemInfo.Element.ChangeVisualState();

                    if (isExpanderView)
                    {
                        if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.ExpanderView))
                            this.expanderView.Alpha = treeViewItemInfo.TreeView.TreeViewAdapter.TransparencyForPressedState;
                    }
                    else
                    {
                        if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.Item))
                            this.contentView.Alpha = treeViewItemInfo.TreeView.TreeViewAdapter.TransparencyForPressedState;
                    }

                    treeView.Touch.RaiseTouchStart();
                    break;
                // Tap recognizers are discrete and report only this state, so a tap or double tap
                // raises its event and TouchUp without a TouchStart. A long press reaches Ended
                // after Began.
                case UIGestureRecognizerState.Ended:
                    this.treeViewItemInfo.Node.IsPressed = false;

                    // Full alpha is restored only on the part that Began dimmed, under the same
                    // NeedToDisableEffect test.
                    if (isExpanderView)
                    {
                        if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.ExpanderView))
                            this.expanderView.Alpha = 1f;
                    }
                    else
                    {
                        if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.Item))
                            this.contentView.Alpha = 1f;
                    }

                    treeViewItemInfo.TreeViewItemInfo.Element.ChangeVisualState();

                    // The gesture-specific event is raised before TouchUp.
                    switch (touchGesture)
                    {
                        case TouchGesture.Tapped:
                            treeView.Touch.RaiseTouchTapped();
                            break;
                        case TouchGesture.LongPressed:
                            treeView.Touch.RaiseTouchLongPressed();
                            break;
                        case TouchGesture.DoubleTapped:
                            treeView.Touch.RaiseTouchDoubleTapped();
                            break;
                    }
                    treeView.Touch.RaiseTouchUp();
                    break;
                // Cancelled undoes the pressed state and alpha as Ended does, but raises only
                // TouchCancelled.
                case UIGestureRecognizerState.Cancelled:
                    this.treeViewItemInfo.Node.IsPressed = false;

                    if (isExpanderView)
                    {
                        if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.ExpanderView))
                            this.expanderView.Alpha = 1f;
                    }
                    else
                    {
                        if (treeViewItemInfo.TreeView.TreeViewAdapter.NeedToDisableEffect(PressedGesture.Item))
                            this.contentView.Alpha = 1f;
                    }

                    treeViewItemInfo.TreeViewItemInfo.Element.ChangeVisualState();

                    treeView.Touch.RaiseTouchCancelled();
                    break;
                case UIGestureRecognizerState.Failed:
                    break;
            }
        }
        #endregion
    }
}
