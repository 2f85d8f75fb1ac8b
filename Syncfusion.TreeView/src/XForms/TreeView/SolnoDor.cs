/*
 * Defines a Xamarin.Forms view that stores the tree's data source, templates, sizes, colors and
 * behavior flags as bindable properties, each with its default set where it is registered. Its
 * public commands look up the platform's ITreeViewDependencyService on every call and pass it the
 * native view kept in NativeTreeView, so each one does nothing when no service is registered. The
 * internal raise methods let platform code fire this view's events. Several of them return the
 * Handled or Cancel flag that handlers leave on the arguments, so the platform step can be skipped
 * or stopped. Settings flow from these properties out to the platform, and user actions come back
 * in through the raise methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syncfusion.TreeView.Engine;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// The Xamarin.Forms tree view: it holds the data, templates and settings that the platform's
    /// renderer hands to the native tree view, and raises the native view's events.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class SolnoDor : View
    {
        #region Bindable properties

        /// <summary>
        /// Typed as a plain IEnumerable, so any enumerable can be bound; it starts as null, with no
        /// source.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SolnoDor), null);
        /// <summary>
        /// The defaultValueCreator builds a separate TreeViewNodeCollection for each instance. A
        /// plain default value would be one object shared by every instance of this view, so nodes
        /// added to one tree would show up in every other.
        /// </summary>
        public static readonly BindableProperty NodesProperty = BindableProperty.Create(nameof(Nodes), typeof(TreeViewNodeCollection), typeof(SolnoDor), null, defaultValueCreator: b => new TreeViewNodeCollection());
        /// <summary>
        /// Holds the property name as a string, null by default; nothing here checks that the name
        /// exists on the items.
        /// </summary>
        public static readonly BindableProperty ChildPropertyNameProperty = BindableProperty.Create(nameof(ChildPropertyName), typeof(string), typeof(SolnoDor), null);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SolnoDor), null);
        public static readonly BindableProperty ExpanderTemplateProperty = BindableProperty.Create(nameof(ExpanderTemplate), typeof(DataTemplate), typeof(SolnoDor), null);
        /// <summary>
        /// Starts as ItemTemplateContextType.Item unless it is set.
        /// </summary>
        public static readonly BindableProperty ItemTemplateContextTypeProperty = BindableProperty.Create(nameof(ItemTemplateContextType), typeof(ItemTemplateContextType), typeof(SolnoDor), ItemTemplateContextType.Item);
        /// <summary>
        /// TwoWay lets a selection made inside the control be written back to the bound source
        /// property, as well as flowing from it.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SolnoDor), null, BindingMode.TwoWay);
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(object), typeof(SolnoDor), null, BindingMode.TwoWay);
        /// <summary>
        /// TwoWay with a per-instance creator: each view starts with its own empty
        /// ObservableCollection, and a binding can replace that collection in either direction.
        /// </summary>
        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create(nameof(SelectedItems), typeof(ObservableCollection<object>), typeof(SolnoDor), null, BindingMode.TwoWay, defaultValueCreator: b => new ObservableCollection<object>());
        /// <summary>
        /// Single selection is the default mode.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SolnoDor), SelectionMode.Single);
        /// <summary>
        /// AutoExpandMode.None is the default, so no nodes are set to expand on load unless this is
        /// changed.
        /// </summary>
        public static readonly BindableProperty AutoExpandModeProperty = BindableProperty.Create(nameof(AutoExpandMode), typeof(AutoExpandMode), typeof(SolnoDor), AutoExpandMode.None);
        public static readonly BindableProperty ExpandActionTargetProperty = BindableProperty.Create(nameof(ExpandActionTarget), typeof(ExpandActionTarget), typeof(SolnoDor), ExpandActionTarget.Node);
        public static readonly BindableProperty ExpanderPositionProperty = BindableProperty.Create(nameof(ExpanderPosition), typeof(ExpanderPosition), typeof(SolnoDor), ExpanderPosition.Start);
        public static readonly BindableProperty ExpanderDisplayModeProperty = BindableProperty.Create(nameof(ExpanderDisplayMode), typeof(ExpanderDisplayMode), typeof(SolnoDor), ExpanderDisplayMode.Visible);
        /// <summary>
        /// ItemHeight, IndentWidth and ExpanderWidth below each default to 40.
        /// </summary>
        public static readonly BindableProperty ItemHeightProperty = BindableProperty.Create(nameof(ItemHeight), typeof(double), typeof(SolnoDor), 40d);
        public static readonly BindableProperty IndentWidthProperty = BindableProperty.Create(nameof(IndentWidth), typeof(double), typeof(SolnoDor), 40d);
        public static readonly BindableProperty ExpanderWidthProperty = BindableProperty.Create(nameof(ExpanderWidth), typeof(double), typeof(SolnoDor), 40d);
        /// <summary>
        /// Defaults to 0; how the platform reads that value is left to the platform code.
        /// </summary>
        public static readonly BindableProperty AnimationDurationProperty = BindableProperty.Create(nameof(AnimationDuration), typeof(double), typeof(SolnoDor), 0d);
        /// <summary>
        /// Of the boolean settings below, AllowExpandOnKeyDown, AllowAutoScroll and ShowTouchEffect
        /// start as true, and the rest start as false.
        /// </summary>
        public static readonly BindableProperty AutoExpandOnNodeAddProperty = BindableProperty.Create(nameof(AutoExpandOnNodeAdd), typeof(bool), typeof(SolnoDor), false);
        public static readonly BindableProperty AllowExpandOnKeyDownProperty = BindableProperty.Create(nameof(AllowExpandOnKeyDown), typeof(bool), typeof(SolnoDor), true);
        public static readonly BindableProperty AllowAutoScrollProperty = BindableProperty.Create(nameof(AllowAutoScroll), typeof(bool), typeof(SolnoDor), true);
        public static readonly BindableProperty AllowExpandOnDoubleTapProperty = BindableProperty.Create(nameof(AllowExpandOnDoubleTap), typeof(bool), typeof(SolnoDor), false);
        public static readonly BindableProperty AllowRollBackOnCancelProperty = BindableProperty.Create(nameof(AllowRollBackOnCancel), typeof(bool), typeof(SolnoDor), false);
        public static readonly BindableProperty EnableDynamicHeightProperty = BindableProperty.Create(nameof(EnableDynamicHeight), typeof(bool), typeof(SolnoDor), false);
        public static readonly BindableProperty HasSiblingsProperty = BindableProperty.Create(nameof(HasSiblings), typeof(bool), typeof(SolnoDor), false);
        public static readonly BindableProperty HasStableChildrenCollectionProperty = BindableProperty.Create(nameof(HasStableChildrenCollection), typeof(bool), typeof(SolnoDor), false);
        public static readonly BindableProperty ShowTouchEffectProperty = BindableProperty.Create(nameof(ShowTouchEffect), typeof(bool), typeof(SolnoDor), true);
        /// <summary>
        /// Touch and hover colors default to LightGray, while the expander's active color uses
        /// Color.Default.
        /// </summary>
        public static readonly BindableProperty TouchEffectColorProperty = BindableProperty.Create(nameof(TouchEffectColor), typeof(Color), typeof(SolnoDor), Color.LightGray);
        public static readonly BindableProperty HoverEffectColorProperty = BindableProperty.Create(nameof(HoverEffectColor), typeof(Color), typeof(SolnoDor), Color.LightGray);
        public static readonly BindableProperty ExpanderActiveColorProperty = BindableProperty.Create(nameof(ExpanderActiveColor), typeof(Color), typeof(SolnoDor), Color.Default);
        /// <summary>
        /// Typed as object so that each platform can store its own adapter type here without this
        /// shared code referencing it.
        /// </summary>
        public static readonly BindableProperty TreeViewAdapterProperty = BindableProperty.Create(nameof(TreeViewAdapter), typeof(object), typeof(SolnoDor), null);

        #endregion

        #region Properties

        /// <summary>
        /// Each wrapper casts whatever GetValue returns and writes through SetValue, so bindings,
        /// validation and change notifications all run. A value of the wrong type set through the
        /// bindable property fails at the cast in the getter.
        /// </summary>
        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public TreeViewNodeCollection Nodes { get { return (TreeViewNodeCollection)GetValue(NodesProperty); } set { SetValue(NodesProperty, value); } }
        public string ChildPropertyName { get { return (string)GetValue(ChildPropertyNameProperty); } set { SetValue(ChildPropertyNameProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)GetValue(ItemTemplateProperty); } set { SetValue(ItemTemplateProperty, value); } }
        public DataTemplate ExpanderTemplate { get { return (DataTemplate)GetValue(ExpanderTemplateProperty); } set { SetValue(ExpanderTemplateProperty, value); } }
        public ItemTemplateContextType ItemTemplateContextType { get { return (ItemTemplateContextType)GetValue(ItemTemplateContextTypeProperty); } set { SetValue(ItemTemplateContextTypeProperty, value); } }
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public object CurrentItem { get { return GetValue(CurrentItemProperty); } set { SetValue(CurrentItemProperty, value); } }
        /// <summary>
        /// The setter replaces the whole collection, and if null is set, the getter then returns
        /// null instead of an empty collection.
        /// </summary>
        public ObservableCollection<object> SelectedItems { get { return (ObservableCollection<object>)GetValue(SelectedItemsProperty); } set { SetValue(SelectedItemsProperty, value); } }
        public SelectionMode SelectionMode { get { return (SelectionMode)GetValue(SelectionModeProperty); } set { SetValue(SelectionModeProperty, value); } }
        public AutoExpandMode AutoExpandMode { get { return (AutoExpandMode)GetValue(AutoExpandModeProperty); } set { SetValue(AutoExpandModeProperty, value); } }
        public ExpandActionTarget ExpandActionTarget { get { return (ExpandActionTarget)GetValue(ExpandActionTargetProperty); } set { SetValue(ExpandActionTargetProperty, value); } }
        public ExpanderPosition ExpanderPosition { get { return (ExpanderPosition)GetValue(ExpanderPositionProperty); } set { SetValue(ExpanderPositionProperty, value); } }
        public ExpanderDisplayMode ExpanderDisplayMode { get { return (ExpanderDisplayMode)GetValue(ExpanderDisplayModeProperty); } set { SetValue(ExpanderDisplayModeProperty, value); } }
        public double ItemHeight { get { return (double)GetValue(ItemHeightProperty); } set { SetValue(ItemHeightProperty, value); } }
        public double IndentWidth { get { return (double)GetValue(IndentWidthProperty); } set { SetValue(IndentWidthProperty, value); } }
        public double ExpanderWidth { get { return (double)GetValue(ExpanderWidthProperty); } set { SetValue(ExpanderWidthProperty, value); } }
        public double AnimationDuration { get { return (double)GetValue(AnimationDurationProperty); } set { SetValue(AnimationDurationProperty, value); } }
        public bool AutoExpandOnNodeAdd { get { return (bool)GetValue(AutoExpandOnNodeAddProperty); } set { SetValue(AutoExpandOnNodeAddProperty, value); } }
        public bool AllowExpandOnKeyDown { get { return (bool)GetValue(AllowExpandOnKeyDownProperty); } set { SetValue(AllowExpandOnKeyDownProperty, value); } }
        public bool AllowAutoScroll { get { return (bool)GetValue(AllowAutoScrollProperty); } set { SetValue(AllowAutoScrollProperty, value); } }
        public bool AllowExpandOnDoubleTap { get { return (bool)GetValue(AllowExpandOnDoubleTapProperty); } set { SetValue(AllowExpandOnDoubleTapProperty, value); } }
        public bool AllowRollBackOnCancel { get { return (bool)GetValue(AllowRollBackOnCancelProperty); } set { SetValue(AllowRollBackOnCancelProperty, value); } }
        public bool EnableDynamicHeight { get { return (bool)GetValue(EnableDynamicHeightProperty); } set { SetValue(EnableDynamicHeightProperty, value); } }
        public bool HasSiblings { get { return (bool)GetValue(HasSiblingsProperty); } set { SetValue(HasSiblingsProperty, value); } }
        public bool HasStableChildrenCollection { get { return (bool)GetValue(HasStableChildrenCollectionProperty); } set { SetValue(HasStableChildrenCollectionProperty, value); } }
        public bool ShowTouchEffect { get { return (bool)GetValue(ShowTouchEffectProperty); } set { SetValue(ShowTouchEffectProperty, value); } }
        public Color TouchEffectColor { get { return (Color)GetValue(TouchEffectColorProperty); } set { SetValue(TouchEffectColorProperty, value); } }
        public Color HoverEffectColor { get { return (Color)GetValue(HoverEffectColorProperty); } set { SetValue(HoverEffectColorProperty, value); } }
        public Color ExpanderActiveColor { get { return (Color)GetValue(ExpanderActiveColorProperty); } set { SetValue(ExpanderActiveColorProperty, value); } }

        /// <summary>
        /// Gets or sets the platform adapter that builds the node views.
        /// </summary>
        public object TreeViewAdapter { get { return GetValue(TreeViewAdapterProperty); } set { SetValue(TreeViewAdapterProperty, value); } }

        /// <summary>
        /// Gets the bounds the control was laid out at.
        /// </summary>
        internal Rectangle Frame
        {
            // Reads the Bounds that layout assigned to this view.
            get { return this.Bounds; }
        }

        /// <summary>
        /// Gets or sets the native tree view that the platform renderer created for this control.
        /// </summary>
        internal object NativeTreeView { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// These events are raised only through the internal raise methods below, which the
        /// platform code calls.
        /// </summary>
        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<ItemDoubleTappedEventArgs> ItemDoubleTapped;
        public event EventHandler<ItemHoldingEventArgs> ItemHolding;
        public event EventHandler<ItemSelectionChangingEventArgs> SelectionChanging;
        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<NodeExpandingCollapsingEventArgs> NodeExpanding;
        public event EventHandler<NodeExpandingCollapsingEventArgs> NodeCollapsing;
        public event EventHandler<NodeExpandedCollapsedEventArgs> NodeExpanded;
        public event EventHandler<NodeExpandedCollapsedEventArgs> NodeCollapsed;
        public event EventHandler<NodeCheckedEventArgs> NodeChecked;
        public event EventHandler<QueryNodeSizeEventArgs> QueryNodeSize;
        public event EventHandler<TreeViewLoadedEventArgs> Loaded;

        #endregion

        #region Methods

        /// <summary>
        /// The null-conditional call makes each command a no-op when DependencyService has no
        /// ITreeViewDependencyService registered. The service is looked up again on every call
        /// instead of being cached.
        /// </summary>
        public void ExpandAll() => DependencyService.Get<ITreeViewDependencyService>()?.ExpandAll(NativeTreeView);

        public void CollapseAll() => DependencyService.Get<ITreeViewDependencyService>()?.CollapseAll(NativeTreeView);

        /// <summary>
        /// The node goes to the platform as it is given, with no check here that it belongs to this
        /// tree.
        /// </summary>
        public void ExpandNode(TreeViewNode node) => DependencyService.Get<ITreeViewDependencyService>()?.ExpandNode(NativeTreeView, node);

        public void CollapseNode(TreeViewNode node) => DependencyService.Get<ITreeViewDependencyService>()?.CollapseNode(NativeTreeView, node);

        /// <summary>
        /// The level is handed on unchanged, with the same meaning as in CollapseNodes.
        /// </summary>
        public void ExpandNodes(int level) => DependencyService.Get<ITreeViewDependencyService>()?.ExpandNodes(NativeTreeView, level);

        public void CollapseNodes(int level) => DependencyService.Get<ITreeViewDependencyService>()?.CollapseNodes(NativeTreeView, level);

        /// <summary>
        /// A single public entry point covers both the node overload and the data-object overload
        /// of the service.
        /// </summary>
        public void BringIntoView(object item, bool disableAnimation = false, bool canExpand = false, ScrollToPosition scrollToPosition = ScrollToPosition.Start)
        {
            // The pattern match picks the overload. A TreeViewNode goes to the node overload,
            // while a data item, or null, fails the match and goes to the object overload. For
            // example, passing a node's Content would take the data-object path, not the node
            // path.
            if (item is TreeViewNode node)
                DependencyService.Get<ITreeViewDependencyService>()?.BringIntoView(NativeTreeView, node, disableAnimation, canExpand, scrollToPosition);
            else
                DependencyService.Get<ITreeViewDependencyService>()?.BringIntoView(NativeTreeView, item, disableAnimation, canExpand, scrollToPosition);
        }

        /// <summary>
        /// Passes false for canResetNodeView, so a public refresh only asks for a redraw and never
        /// allows the node views to be rebuilt.
        /// </summary>
        public void RefreshView() => DependencyService.Get<ITreeViewDependencyService>()?.RefreshView(NativeTreeView, false);

        /// <summary>
        /// With data left null, no single object is passed to narrow the reset.
        /// </summary>
        public void ResetTreeViewItems(object data = null) => DependencyService.Get<ITreeViewDependencyService>()?.ResetTreeViewItems(NativeTreeView, data);

        /// <summary>
        /// Returns null, not an empty collection, when no service is registered, so callers must
        /// check for null before they use the result.
        /// </summary>
        public ObservableCollection<TreeViewNode> GetCheckedNodes() => DependencyService.Get<ITreeViewDependencyService>()?.GetCheckedNodes(NativeTreeView);

        #endregion

        #region Raise methods

        /// <summary>
        /// The args parameter is ignored; a fresh TreeViewLoadedEventArgs is built and raised
        /// instead.
        /// </summary>
        internal void RaiseTreeViewLoadedEvent(EventArgs args) => Loaded?.Invoke(this, new TreeViewLoadedEventArgs());

        /// <summary>
        /// Runs every handler on the caller's args, then returns Handled as the handlers left it.
        /// The platform caller can use that flag to skip its own tap step. With no handlers
        /// attached, the flag comes back unchanged.
        /// </summary>
        internal bool RaiseItemTappedEvent(ItemTappedEventArgs args)
        {
            ItemTapped?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Follows the same Handled pattern as the tapped event.
        /// </summary>
        internal bool RaiseItemDoubleTappedEvent(ItemDoubleTappedEventArgs args)
        {
            ItemDoubleTapped?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Follows the same Handled pattern for a holding gesture.
        /// </summary>
        internal bool RaiseItemHoldingEvent(ItemHoldingEventArgs args)
        {
            ItemHolding?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// The caller's added and removed lists are given to handlers as they are, not copied. The
        /// Cancel flag that comes back lets the caller drop the pending selection change.
        /// </summary>
        internal bool RaiseSelectionChangingEvent(IList<object> addedItems, IList<object> removedItems)
        {
            var args = new ItemSelectionChangingEventArgs { AddedItems = addedItems, RemovedItems = removedItems };
            SelectionChanging?.Invoke(this, args);
            return args.Cancel;
        }

        /// <summary>
        /// Raised once the selection has changed, so it has nothing to return, unlike
        /// SelectionChanging.
        /// </summary>
        internal void RaiseSelectionChangedEvent(IList<object> addedItems, IList<object> removedItems)
        {
            SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs { AddedItems = addedItems, RemovedItems = removedItems });
        }

        /// <summary>
        /// Builds new arguments around the node and returns Cancel as it stands after every handler
        /// has run, so that the caller can stop the expansion.
        /// </summary>
        internal bool RaiseNodeExpandingEvent(TreeViewNode node)
        {
            var args = new NodeExpandingCollapsingEventArgs { Node = node };
            NodeExpanding?.Invoke(this, args);
            return args.Cancel;
        }

        /// <summary>
        /// Works like the expanding method but raises NodeCollapsing; its returned Cancel lets the
        /// caller keep the node expanded.
        /// </summary>
        internal bool RaiseNodeCollapsingEvent(TreeViewNode node)
        {
            var args = new NodeExpandingCollapsingEventArgs { Node = node };
            NodeCollapsing?.Invoke(this, args);
            return args.Cancel;
        }

        /// <summary>
        /// Passes the caller's arguments through unchanged; the caller builds them.
        /// </summary>
        internal void RaiseNodeExpandedEvent(NodeExpandedCollapsedEventArgs args) => NodeExpanded?.Invoke(this, args);

        internal void RaiseNodeCollapsedEvent(NodeExpandedCollapsedEventArgs args) => NodeCollapsed?.Invoke(this, args);

        /// <summary>
        /// A new NodeCheckedEventArgs is created for each call, so nothing a handler changes on it
        /// comes back to the caller.
        /// </summary>
        internal void RaiseNodeCheckedEvent(TreeViewNode node) => NodeChecked?.Invoke(this, new NodeCheckedEventArgs { Node = node });

        /// <summary>
        /// The caller keeps the same args object, so any size a handler writes into it can be read
        /// back once this returns.
        /// </summary>
        internal void RaiseQueryNodeSize(QueryNodeSizeEventArgs args) => QueryNodeSize?.Invoke(this, args);

        #endregion
    }
}
