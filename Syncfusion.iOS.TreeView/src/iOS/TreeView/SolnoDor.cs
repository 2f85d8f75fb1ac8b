using Foundation;
using Syncfusion.TreeView.Engine;
using Syncfusion.XForms.TreeView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using Xamarin.Forms;
using CoreGraphics;
using System.Windows.Input;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Security;
using ScrollToPosition = Syncfusion.XForms.TreeView.ScrollToPosition;
using SelectionMode = Syncfusion.XForms.TreeView.SelectionMode;


#if __UNIFIED__
using CoreGraphics;
#endif

namespace Syncfusion.iOS.TreeView
{
    /// <summary>
    /// SolnoDor displays hierarchical data virtually
    /// </summary>
    [Register("SolnoDor")]
    [DesignTimeVisible(true)]
    [DisplayName("SolnoDor")]
    [Preserve(AllMembers = true)]
    public partial class SolnoDor : UIView, ITreeCollectionView
    {
        #region fields

        internal bool IsViewLoaded;

        internal bool IsLoadedEventFired;

        bool IsInDisposing = false;

        bool IsInternalPropertyChanged = false;

        private TreeViewAdapter adapter;

        string automationId;

        IVisual actualVisual;

        AutoExpandMode autoExpandMode=AutoExpandMode.None;

        TreeNodePopulationMode nodePopulationMode=TreeNodePopulationMode.Instant;

        NotificationSubscriptionMode notificationSubscriptionMode = NotificationSubscriptionMode.PropertyChange;

        ExpanderPosition expanderPosition;

        private double itemHeight = 36;

        double indentation=10;

        TreeViewNodeCollection nodes;

        double expanderWidth;

        private object itemSource;

        private string childPropertyName;

         private HierarchyPropertyDescriptors hierarchyPropertyDescriptors;

        private bool fullRowSelect;

        private SelectionMode selectionmode;

        private System.Collections.ObjectModel.ObservableCollection<object> selectedItems;

        private object currentitem;

        private object selecteditem;

        private UIColor selectionbackgroundColor;

        private UIColor selectionforegroundColor;

        private bool isScrollBarVisible;

        private bool enableAnimation;

        private ExpandActionTarget expandActionTarget;

        private NodeSizeMode nodeSizeMode;

        private UIColor contentForegroundColor;

        private UIColor expanderColor;

         SelectionController selectionController;

        Syncfusion.XForms.TreeView.SolnoDor formsTreeView;

        TouchGesture selectionGesture;

        LayoutBase layoutManager;

        TreeCollectionView view;

        ItemGenerator itemGenerator;

        TreeNodeContainer treeNodeContainer;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Syncfusion.iOS.TreeView.SolnoDor"/> class.
        /// </summary>
        [Export("SolnoDor")]
        [Browsable(true)]
        public SolnoDor() : base()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Syncfusion.iOS.TreeView.SolnoDor"/> class.
        /// </summary>
        /// <remarks>This constructor initializes the instance using <paramref name="rect"/>.</remarks>
        /// <param name="rect"></param>
        public SolnoDor(CGRect rect) : base(rect)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Syncfusion.iOS.TreeView.SolnoDor"/> class.
        /// </summary>
        /// <param name="ptr"></param>
        public SolnoDor(IntPtr ptr) : base(ptr)
        {
            Initialize();
        }

        #endregion

        #region properties
        /// <summary>
        /// Gets or Sets the AutoExpandMode property
        /// </summary>
        public AutoExpandMode AutoExpandMode
        {
            get { return autoExpandMode; }
            set
            {
                autoExpandMode=value;
            }
        }

        /// <summary>
        /// Gets or sets the PopulationMode
        /// </summary>
        public TreeNodePopulationMode NodePopulationMode
        {
            set
            {
                if (value != nodePopulationMode)
                {
                    nodePopulationMode = value;
                    if ((Nodes!= null && Nodes.Count > 0) || (ItemsSource != null))
                    {
                        RefreshTreeView(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the NotificationSubscriptionMode
        /// </summary>
        public NotificationSubscriptionMode NotificationSubscriptionMode
        {
            set
            {
                if (value != notificationSubscriptionMode)
                {
                    notificationSubscriptionMode = value;
                    if ((Nodes!= null && Nodes.Count > 0) || (ItemsSource != null))
                    {
                        RefreshTreeView(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or Sets the expander alignment property
        /// Defines the alignment of the expander or check box relative to the node bounds
        /// </summary>
        public ExpanderPosition ExpanderPosition
        {
            set
            {
                if (value != expanderPosition)
                {
                    expanderPosition = value;
                    if ((Nodes!= null && Nodes.Count > 0) || (ItemsSource != null))
                    {
                        RefreshTreeView(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Indentation property
        /// ///Gets and sets the amount of indentation per level
        /// </summary>
        [Export("Indentation")]
        [Browsable(true)]
        public double Indentation
        {
            set
            {
                if (value != indentation)
                {
                    indentation = value;
                    if ((Nodes!= null && Nodes.Count > 0) || (ItemsSource != null))
                    {
                        RefreshTreeView(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or Sets the ExpanderWidth property
        /// ///It maintains the expander width of SolnoDor
        /// </summary>
        [Export("ExpanderWidth")]
        [Browsable(true)]
        public double ExpanderWidth
        {
            set
            {
                if (value != expanderWidth)
                {
                    expanderWidth = value;
                    if ((Nodes!= null && Nodes.Count > 0) || (ItemsSource != null))
                    {
                        RefreshTreeView(false);
                    }
                }
            }
        }

        /// <summary>
        ///  Gets or Sets the Nodes property
        /// //Defines the collection of nodes
        /// </summary>
        public TreeViewNodeCollection Nodes
        {
            get { return nodes; }
            set
            {
                OnNodesChanged(nodes,value);
            }
        }

        /// <summary>
        /// Gets or sets the ChildPropertyName.
        /// </summary>
        /// <value>The ChildProperty </value>
        [Export("ChildProperty")]
        [Browsable(true)]
        public string ChildPropertyName
        {
            set
            {
                OnChildPropertyChanged(childPropertyName,value);
            }
        }

        /// <summary>
        /// Get or set the HierarchyPropertyDescriptors
        /// </summary>
        public HierarchyPropertyDescriptors HierarchyPropertyDescriptors
        {
            set
            {
                OnHierarchyPropertyDescriptorsChanged(hierarchyPropertyDescriptors,value);
            }
        }

        /// <summary>
        /// Gets or Sets the ItemsSource property
        /// //It maintains the collection of TreeViewNodeItems
        /// </summary>
        public object ItemsSource
        {
            get { return itemSource; }
            set
            {
                OnItemsSourceChanged(itemSource,value);
            }
        }

        /// <summary>
        /// Gets or sets the TreeViewAdapter.
        /// </summary>
        /// <value>The adapter.</value>
        /// Provides a way to generate a content for tree nodes
        public TreeViewAdapter Adapter
        {
            set
            {
                if (value != adapter)
                {
                    adapter = value;
                    OnTreeViewAdapterChanged(null,adapter);
                }
            }
        }

        /// <summary>
        /// Gets or Sets the ItemHeight property
        /// /// Gets and sets the TreeNode height
        /// </summary>
        [Export("ItemHeight")]
        [Browsable(true)]
        public double ItemHeight
        {
            set
            {
                if (value != itemHeight)
                {
                    itemHeight = value;
                    if ((Nodes!= null && Nodes.Count > 0) || (ItemsSource != null))
                    {
                        RefreshTreeView(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the FullRowSelect
        /// </summary>
        public bool FullRowSelect
        {
            set
            {
                OnFullRowSelectChanged(fullRowSelect,value);
            }
        }

        /// <summary>
        /// Gets or Sets the SelectionMode property
        /// ///Gets or sets a value indicating the selection mode
        /// in the SolnoDor
        /// </summary>
        public SelectionMode SelectionMode
        {
            get { return selectionmode; }
            set
            {
                OnSelectionModeChanged(selectionmode,value);
            }
        }

        /// <summary>
        /// Gets or sets the Selecteditems
        /// </summary>
        public ObservableCollection<object> SelectedItems
        {
            set
            {
                OnSelectedItemsChanged(selectedItems,value);
            }
        }

        /// <summary>
        /// Gets and sets the currentitem
        /// </summary>
        public object CurrentItem
        {
            set
            {
                OnCurrentItemChanged(currentitem,value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedItem
        /// </summary>
        public object SelectedItem
        {
            set
            {
                OnSelectedItemChanged(selecteditem,value);
            }
        }

        /// <summary>
        /// Gets and sets the selectionbackgroundcolor.
        /// </summary>
        public UIColor SelectionBackgroundColor
        {
            set
            {
                OnSelectionBackgroundColorChanged(selectionbackgroundColor,value);
            }
        }


        /// <summary>
        /// Gets and sets the SelectionForegroundColor
        /// </summary>
        public UIColor SelectionForegroundColor
        {
            set
            {
                OnSelectionForegroundColorChanged(selectionforegroundColor,value);
            }
        }

        /// <summary>
        /// Gets and sets the IsScrollBarVisible.
        /// </summary>
        public bool IsScrollBarVisible
        {
            set
            {
                isScrollBarVisible=value;
            }
        }

        /// <summary>
        /// Gets and sets the IsAnimationEnabled
        /// </summary>
        public bool IsAnimationEnabled
        {
            set
            {
                enableAnimation=value;
            }
        }

        /// <summary>
        /// Gets and sets the ExpandActionTarget
        /// </summary>
        public ExpandActionTarget ExpandActionTarget
        {
            set
            {
                expandActionTarget=value;
            }
        }

        /// <summary>
        /// Gets and sets the NodeSizeMode
        /// </summary>
        internal NodeSizeMode NodeSizeMode
        {
            set
            {
                if (value != nodeSizeMode)
                {
                    nodeSizeMode = value;
                    if ((Nodes!= null && Nodes.Count > 0) || (ItemsSource != null))
                    {
                        RefreshTreeView(false);
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the ContentForegroundColor
        /// </summary>
        internal UIColor ContentForegroundColor
        {
            set
            {
                OnContentForegroundColorChanged(contentForegroundColor,value);
            }
        }

        /// <summary>
        /// Gets or Sets the ExpanderColor
        /// </summary>
        internal UIColor ExpanderColor
        {
            set
            {
                OnExpanderColorChanged(expanderColor,value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectionController.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SelectionController SelectionController
        {
            get { return selectionController; }
            set
            {
                if(selectionController != value)
                {
                    selectionController = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the FormsTreeView.
        /// </summary>
        internal Syncfusion.XForms.TreeView.SolnoDor FormsTreeView
        {
            get { return formsTreeView; }
            set
            {
                if(formsTreeView!=value)
                {
                    formsTreeView = value;
                }
            }
        }

        /// <summary>
        /// Gets the AutomationId for SolnoDor.
        /// </summary>
        internal string AutomationId
        {
            set
            {
                if(automationId != value)
                {
                    automationId = value;
                }
            }
        }

        internal IVisual ActualVisual
        {
            get { return actualVisual; }
            set
            {
                if (actualVisual != value)
                {
                    actualVisual = value;
                }
            }
        }

        ICommand ITreeCollectionView.LoadOnDemandCommand { set; get; }

        CheckBoxMode ITreeCollectionView.CheckBoxMode { set; get; }

        internal TouchGesture SelectionGesture
        {
            get { return selectionGesture; }
            set { selectionGesture = value; }
        }

        internal LayoutBase LayoutManager
        {
            get { return layoutManager; }
            set { layoutManager = value; }
        }

        internal TreeCollectionView View
        {
            get { return view; }
            set { view = value; }
        }

        internal ItemGenerator ItemGenerator
        {
            get { return itemGenerator; }
            set { itemGenerator = value; }
        }

        internal TreeNodeContainer TreeNodeContainer
        {
            get { return treeNodeContainer; }
            set { treeNodeContainer = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Expands the child nodes of the specified node.
        /// </summary>
        /// <param name="treeViewNode">Represents the node to expand descendant node elements.</param>
        public void ExpandNode(TreeViewNode treeViewNode)
        {
            if (treeViewNode != null && View != null)
            {
                View.SetExpandedState(treeViewNode, true);
            }
        }

        /// <summary>
        /// Collapses the child nodes of the specified node.
        /// </summary>
        /// <param name="treeViewNode">Represents the node to collapse descendant node elements.</param>
        public void CollapseNode(TreeViewNode treeViewNode)
        {
            if (treeViewNode != null && View != null)
            {
                View.SetExpandedState(treeViewNode, false);
            }
        }

        /// <summary>
        /// Collapses the child nodes of the all nodes.
        /// </summary>
        /// <param name="level">Represents the level the node to be collpased.</param>
        public void CollapseNodes(int level = -1)
        {
            if (View != null && (View.Nodes.Count > 0))
            {
                View.CollapseNodes(View.Nodes, level);
            }
        }

        /// <summary>
        /// Expands the child nodes of the all nodes.
        /// </summary>
        /// <param name="level">Represents the level the node to be expanded.</param>
        public void ExpandNodes(int level = -1)
        {
            if (View != null && (View.Nodes.Count > 0))
            {
                View.ExpandNodes(View.Nodes, level);
            }
        }

        /// <summary>
        /// Expands all the child nodes in SolnoDor.
        /// </summary>
        public void ExpandAll()
        {
            if (View != null && (View.Nodes.Count > 0))
            {
                View.ExpandNodes(View.Nodes, -1);
            }
        }

        /// <summary>
        /// Collapses all the child nodes in SolnoDor.
        /// </summary>
        public void CollapseAll()
        {
            if (View != null && (View.Nodes.Count > 0))
            {
                View.CollapseNodes(View.Nodes, -1);
            }
        }

        /// <summary>
        /// Method to select all the items in SolnoDor.
        /// </summary>
        public void SelectAll()
        {
        }

        /// <summary>
        /// Makes the node visible to the specified scroll position in TreeView.
        /// </summary>
        /// <param name="item">Item to be brought into view</param>
        /// <param name="disableAnimation">Disables the scroll animation when the list items are updated</param>
        /// <param name="canExpand">if set to <c>true</c> [can expand].</param>
        /// <param name="scrollToPosition">Represents the desired place on the TreeNodeContainer</param>
        public void BringIntoView(TreeViewNode item, bool disableAnimation = false, bool canExpand = false, ScrollToPosition scrollToPosition = ScrollToPosition.Start)
        {
            int itemIndex = 0;

            ValidateCollapsedNode(Nodes, item);

            if (View != null)
            {
                itemIndex = View.GetTreeNodeIndex(item);
            }
            if (itemIndex != -1)
                BringIntoView(itemIndex, scrollToPosition, disableAnimation);
        }

        /// <summary>
        /// Makes the node visible to the specified scroll position in TreeView.
        /// </summary>
        /// <param name="dataObject">Data object to be brought into view</param>
        /// <param name="disableAnimation">Disables the scroll animation when the list items are updated</param>
        /// <param name="canExpand">if set to <c>true</c> [can expand].</param>
        /// <param name="scrollToPosition">Represents the desired place on the TreeNodeContainer</param>
        public void BringIntoView(object dataObject, bool disableAnimation = false, bool canExpand = false, ScrollToPosition scrollToPosition = ScrollToPosition.Start)
        {
            int itemIndex = 0;

            ValidateCollapsedNode(Nodes, dataObject);

            if (View != null)
            {
                itemIndex = View.GetTreeNodeIndex(dataObject);
            }
            if (itemIndex != -1)
                BringIntoView(itemIndex, scrollToPosition, disableAnimation);
        }

        /// <summary>
        /// Refreshes the SolnoDor.
        /// </summary>
        public void RefreshView()
        {
            if ((Nodes != null && Nodes.Count > 0) || (ItemsSource != null))
            {
                RefreshTreeView(true);
            }
        }




        /// <summary>
        /// Called by the TreeView to reset all the currentlty loaded items in TreeView.
        /// </summary>
        /// <param name="data">Represents the data property of treenode</param>
        public void ResetTreeViewItems(object data=null)
        {
            if (data == null)
            {
                RefreshTreeView(false, true);
            }
            else
            {
                LayoutManager.ResetTreeViewItems(data);
            }
        }


        /// <summary>
        /// Called by framework when SolnoDor layout is updating.
        /// </summary>
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            LoadView();
          }

        /// <summary>
        /// Raises the NodeChecked event
        /// </summary>
        /// <param name="treeViewNode">Represents the value that has been changed</param>
        void ITreeCollectionView.RaiseNodeCheckedEvent(TreeViewNode treeViewNode)
        {
            if (this.FormsTreeView != null)
                this.FormsTreeView.RaiseNodeCheckedEvent(treeViewNode);
        }

        void ITreeCollectionView.Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            if (View != null && LayoutManager != null && node.IsVisible && LayoutManager.Element != null)
            {
                LayoutManager.OnNodePropertyChanged(node, e);
            }
        }

        void ITreeCollectionView.ChildItemsSourceChanged(TreeViewNode node, int oldChildNodesCount, int newChildNodescount, PropertyChangedEventArgs e)
        {
            //nothing to do
        }

        void ITreeCollectionView.Node_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e)
        {
            if (View != null && View.IsAttached && parentNode.IsVisible)
            {
                UpdateLineIndex(e.Action, e.NewStartingIndex, count);
            }
        }

        #endregion

        #region internalmethods

        internal void RaiseTreeViewLoadedEvent()
        {
            if (this.FormsTreeView != null)
            {
                this.FormsTreeView.RaiseTreeViewLoadedEvent(EventArgs.Empty);
            }
        }
        internal void RaiseNodeExpandedEvent(TreeViewNode treeViewNode)
        {
            if (this.FormsTreeView != null)
            {
                var args = new ExpandedStateChangeEventArgs(treeViewNode);
                this.FormsTreeView.RaiseNodeExpandedEvent(args);
            }
        }
        internal void RaiseNodeCollapsedEvent(TreeViewNode treeViewNode)
        {
            if (this.FormsTreeView != null)
            {
                var args = new ExpandedStateChangeEventArgs(treeViewNode);
                this.FormsTreeView.RaiseNodeCollapsedEvent(args);
            }
        }

        internal void RaiseSelectionChangedEvent(IList<object> addeditems, System.Collections.Generic.IList<object> removeditems)
        {
            if (this.FormsTreeView != null)
            {
                this.FormsTreeView.RaiseSelectionChangedEvent(addeditems, removeditems);
            }
        }

        internal void RaiseQueryNodeSize(QueryNodeSizeEventArgs args)
        {
            if (this.FormsTreeView != null)
            {
                this.FormsTreeView.RaiseQueryNodeSize(args);
            }
        }

        internal void RefreshSelection()
        {
            if (this != null)
            {
                this.SetNeedsDisplay();
            }
        }

        internal void RefreshTreeView(bool canResetRowHeight, bool canResetNodeView = false)
        {
            if(IsViewLoaded)
            {
                if (Nodes != null && Nodes.Count > 0)
                {

                    if (SelectionController != null)
                        SelectionController.SelectedItems.Clear();

                        CreateTreeCollectionView(nodes); 
                }
                else if (ItemsSource != null)
                {
                    if (hierarchyPropertyDescriptors == null && childPropertyName == null)
                    {
                        throw new NotImplementedException("The childpropertyname or hierarchypopertydescriptors must not be null");
                    }
                    if (SelectionController != null)
                        SelectionController.SelectedItems.Clear();

                    CreateTreeCollectionView(ItemsSource);
                }
                else
                {
                    CreateTreeUnboundCollectionView();
                }
            }
            else if (adapter != null)
            {
                LayoutManager.IsLayoutInitialized = false;
                LayoutBase.IsLayoutDirty = true;
                adapter.SetChildRowContentHeight(true);
                adapter.IsChildRowContentHeightLoaded = true;
            }
           
         }

        internal void CreateTreeCollectionView(object itemsSource)
        {
            if (View != null)
            {
                View.TreeViewNodeCollectionChanged -= View_TreeViewNodeCollectionChanged;
                // Disposing a view clears its nodes, so a view over the tree view's own nodes is
                // left to the new view that takes them on.
                if (View.Nodes != Nodes)
                    View.Dispose();
            }
            View = Nodes != null && Nodes.Count > 0 ? (TreeCollectionView)new TreeUnboundCollectionView(Nodes, this) : new TreeNestedCollectionView(itemsSource as System.Collections.IEnumerable, this);

            UnWireEvents();
            InitializeTreeView();
           
            View.TreeViewNodeCollectionChanged += View_TreeViewNodeCollectionChanged;
            View.Attach();

            View.SetChildPropertyCore(childPropertyName);

            if (Nodes != null && Nodes.Count > 0)
                View.AddNodes(1, Nodes);
            else if (itemsSource != null)
            {
                View.SetSourceObjectCore(itemsSource);
            }
        }
     
        internal void CreateTreeUnboundCollectionView()
        {
            if (View != null)
            {
                View.TreeViewNodeCollectionChanged -= View_TreeViewNodeCollectionChanged;
                // Disposing a view clears its nodes, so a view over the tree view's own nodes is
                // left to the new view that takes them on.
                if (View.Nodes != Nodes)
                    View.Dispose();
            }
            View = new TreeUnboundCollectionView(Nodes ?? new TreeViewNodeCollection(), this);

            UnWireEvents();
            InitializeTreeView();
            View.TreeViewNodeCollectionChanged += View_TreeViewNodeCollectionChanged;
            View.Attach();
            View.SetChildPropertyCore(childPropertyName);
            View.InitiateRootLevelNodes(1);

           
        }

        internal void BringIntoView(int itemIndex, ScrollToPosition scrollToPosition = ScrollToPosition.MakeVisible, bool disableAnimation = false)
        {
            DoScrolling(itemIndex, scrollToPosition, disableAnimation);
        }

        internal void RefreshTreeNodeContainer()
        {
            TreeNodeContainer.ShowTreeNodes();
        }
       
         internal void OnSelectionModeChanged(SelectionMode oldValue, SelectionMode newValue)
         {
             selectionmode = newValue;

            if (SelectionController != null)
             {
                 if (selectedItems != null)
                 {
                     SelectedItem = null;
                     CurrentItem = null;
                     selectedItems.Clear();
                 }
                 if (!TreeViewNodeCollection.IsAddingandRemovingNodes && View != null && View.TreeViewNodes != null && SelectionController.SelectedItems != null)
                 {
                     View.TreeViewNodes.ApplySelectionState(SelectionController.SelectedItems);
                     RefreshSelection();
                 }
             }

             if (newValue == SelectionMode.None)
                 selectedItems = null;
         }

        #endregion

        #region destructor       
        protected override void Dispose(bool disposing)
        {
            IsInDisposing = true;
            
            base.Dispose(disposing);
        }

        #endregion

        #region PrivateMethods

        [SecuritySafeCritical]
        private void UpdateLineIndex(NotifyCollectionChangedAction action, int index, int count)
        {
            if (action == NotifyCollectionChangedAction.Remove)
            {
                if (index <= (count - 1))
                {
                    var rowcount = 0;
                    foreach (var line in this.View.ParentRowContent)
                    {
                        if (line.ChildIndex == index)
                        {
                            index = line.RowIndex;
                            break;
                        }
                        else if (line.ChildIndex == -1)
                        {
                            rowcount = line.RowIndex;
                        }
                    }

                    if (rowcount > index)
                        index = rowcount;
                    else
                    {
                        index = this.View.ParentRowContent.Count;
                    }
                }
                else
                {
                    index = this.View.ParentRowContent.Count;
                }
            }
        }

        private void OnTreeViewAdapterChanged(TreeViewAdapter oldValue, TreeViewAdapter newValue)
        {
            if (View != null)
            {
                if (Nodes != null)
                    View.AddNodes(1, Nodes);
            }
            if (IsViewLoaded)
            {
                ItemGenerator.OnAdapterChanged(newValue);
                LayoutManager.ResetTreeViewItems(null);
            }

            if (newValue != null)
            {
                TreeViewAdapter = newValue;
                newValue.TreeView = this;
                newValue.MeasureContentInternal(0, 0);

            }
        }

        private void OnItemHeightChanged(double oldValue, double newValue)
        {
            if ((Nodes != null && Nodes.Count > 0) || (ItemsSource != null))
            {
                RefreshTreeView(false);
            }
        }

        private void OnNodesChanged(TreeViewNodeCollection oldValue, TreeViewNodeCollection newValue)
        {
            nodes = newValue;
            if ((newValue != null && newValue.Count > 0) || (ItemsSource != null))
            {
                RefreshTreeView(false);
            }
        }

        private void OnIndentationChanged(double oldValue, double newValue)
        {
            if ((Nodes != null && Nodes.Count > 0) || (ItemsSource != null))
            {
                RefreshTreeView(false);
            }
        }

        private void OnExpanderPositionChanged(ExpanderPosition oldValue, ExpanderPosition newValue)
        {
            if ((Nodes != null && Nodes.Count > 0) || (ItemsSource != null))
            {
                RefreshTreeView(false);
            }
        }

        private void OnExpanderWidthChanged(double oldValue, double newValue)
        {
            if ((Nodes != null && Nodes.Count > 0) || (ItemsSource != null))
            {
                RefreshTreeView(false);
            }
        }

        private void OnChildPropertyChanged(string oldValue, string newValue)
        {
            childPropertyName = newValue;
            if (View != null)
            {
                View.SetChildPropertyCore(newValue);
            }

            if ((Nodes != null && Nodes.Count > 0) || ItemsSource != null)
            {
                RefreshTreeView(false);
            }
        }

        private void OnHierarchyPropertyDescriptorsChanged(HierarchyPropertyDescriptors oldValue, HierarchyPropertyDescriptors newValue)
        {
            if (newValue != null && Nodes != null && newValue == Nodes.HierarchyPropertyDescriptors)
            {
                return;
            }

            hierarchyPropertyDescriptors = newValue;

            if ((Nodes != null && Nodes.Count > 0) || (ItemsSource != null))
                RefreshTreeView(false);
        }

        private void OnFullRowSelectChanged(bool oldValue, bool newValue)
        {
            fullRowSelect = newValue;
            if ( ((Nodes!= null && Nodes.Count > 0) || (ItemsSource != null)) && SelectionMode != SelectionMode.None)
            {
                RefreshLayoutandView();
            }
        }

        private void OnSelectedItemsChanged(ObservableCollection<object> oldValue, ObservableCollection<object> newValue)
        {
            if (SelectionController != null)
            {
                if (SelectionController.SelectedItems != null)
                {
                    SelectionController.SelectedItems.CollectionChanged -= SelectedItemsCollectionChanged;
                }
                selectedItems = newValue;
                SelectionController.SelectedItems = selectedItems;
                if (this.SelectionMode != SelectionMode.None && LayoutManager != null && View != null)
                {
                    RefreshLayoutandView();

                    if (newValue != null && ((Nodes != null && Nodes.Count > 0) || ItemsSource != null))
                    {
                        SelectionController.SelectedItems.CollectionChanged += SelectedItemsCollectionChanged;
                    }
                }

                if (newValue == null)
                    selectedItems = null;
            }
            else
            {
                selectedItems = newValue;
            }
        }

        private void OnCurrentItemChanged(object oldValue, object newValue)
        {
            currentitem = newValue;

            if (FormsTreeView != null && newValue != null && !IsInternalPropertyChanged)
            {
                FormsTreeView.CurrentItem = newValue;
            }

            if (SelectionController != null)
            {
                if (newValue != null && (Nodes != null && this.Nodes.Count > 0) || ItemsSource != null)
                {
                    SelectionController.CurrentSelectedItem = newValue;
                }
                else
                    SelectionController.CurrentSelectedItem = null;
            }
        }

        private void OnSelectedItemChanged(object oldValue, object newValue)
        {
            if (FormsTreeView != null && !IsInternalPropertyChanged)
            {
                FormsTreeView.SelectedItem = newValue;
            }
            selecteditem = newValue;
            if (SelectionController != null)
            {
                if (newValue != null && (Nodes != null && Nodes.Count > 0) || ItemsSource != null)
                {
                    SelectionController.SelectedItem = newValue;
                }
                else
                {
                    SelectionController.SelectedItem = null;
                }
            }
        }

        private void OnSelectionBackgroundColorChanged(object oldValue, object newValue)
        {
        }

        private void OnSelectionForegroundColorChanged(object oldValue, object newValue)
        {
        }

        private void OnContentForegroundColorChanged(object oldValue, object newValue)
        {
        }

        private void OnExpanderColorChanged(object oldValue, object newValue)
        {
        }

        private void OnItemsSourceChanged(object oldValue, object newValue)
        {
            if (newValue != null && newValue == ItemsSource)
                return;

            if (SelectionController != null)
            {
                SelectedItems = null;
                CurrentItem = null;
            }

            itemSource = newValue;
            if ((Nodes != null && Nodes.Count > 0) || (itemSource != null))
                RefreshTreeView(false);
        }

        void InitializeTreeView()
        {
            if (ItemGenerator != null)
                ItemGenerator.Dispose();

            TreeNodeContainer = new TreeNodeContainer();
            ItemGenerator = new ItemGenerator(this);
        }

        private void InitializeContainer()
        {
            TreeNodeContainer.Initialize(View.RowCount, View.ColumnCount);
           View.ScrollFromIndex = View.FirstVisibleRow;
            TreeNodeContainer.ScrollByPosition(View.ScrollByIndex);
        }

        private void RefreshLayoutandView()
        {
            IsLoadedEventFired = false;
           
            if (adapter != null)
                adapter.IsChildRowContentHeightLoaded = false;
          
            if (IsViewLoaded)
            {
                LayoutManager.ResetTreeViewItems(null);
               
            }

            LayoutManager.IsLayoutInitialized = false;
            LayoutBase.IsLayoutDirty = true;

            LayoutManager.ScrollViewer.SetContentOffset(new CGPoint(0,0), true);
            View.ScrollFromIndex = View.FirstVisibleRow;
            TreeNodeContainer.ScrollByPosition(View.ScrollByIndex);
        }


        private void SelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void UnWireEvents()
        {
            if (View != null)
            {
                View.TreeViewNodeCollectionChanged -= View_TreeViewNodeCollectionChanged;
            }
        }

        private void ValidateCollapsedNode(TreeViewNodeCollection nodes, TreeViewNode item)
        {
            if (nodes != null && item != null && nodes.Contains(item))
            {
                ExpandParent(item);
            }
            else if (nodes != null)
                foreach (var node in nodes)
                    ValidateCollapsedNode(node.ChildNodes, item);
        }

        private void ValidateCollapsedNode(TreeViewNodeCollection nodes, object dataObject)
        {
            if (nodes != null && dataObject != null)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    if (nodes[i].Content == dataObject)
                        ExpandParent(nodes[i]);
                    ValidateCollapsedNode(nodes[i].ChildNodes, dataObject);
                }
            }
        }

        private void ExpandParent(TreeViewNode node)
        {
            if (node.ParentNode != null)
            {
                ExpandParent(node.ParentNode);
            }
            node.IsExpanded = true;
        }

        #endregion
    }
}
