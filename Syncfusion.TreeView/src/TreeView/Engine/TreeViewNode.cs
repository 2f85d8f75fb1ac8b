using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms.Internals;

namespace Syncfusion.TreeView.Engine
{
    /// <summary>
    /// TreeViewNode class used to hold an item and present it in a TreeNode.
    /// </summary>
    [Preserve(AllMembers = true)]
    public partial class TreeViewNode : INotifyPropertyChanged, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewNode" /> class.
        /// </summary>
        public TreeViewNode()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewNode" /> class.
        /// </summary>
        /// <param name="content">Content of this node</param>
        /// <param name="level">level of this node</param>
        /// <param name="isExpanded">flag indicates current node expanded or not</param>
        /// <param name="parentNode">parent node of this node</param>
        internal TreeViewNode(object content, int level, bool isExpanded, TreeViewNode parentNode)
        {
            // Level goes through its setter and raises "Level". The parent is stored straight in
            // the field and raises nothing.
            this.Level = level;
            this.parentNode = parentNode;
            // Content is assigned through its setter, so it subscribes to the content's change
            // events and derives ChildItemSource from it.
            this.Content = content;
            // IsExpanded notifies only on a real change. Passing false to a new node, whose field
            // already defaults to false, raises nothing.
            this.IsExpanded = isExpanded;  
        }
        #endregion

        #region Fields


        internal IEnumerable childItemSource;
        internal bool IsDirty;
        internal bool isChildNodeAvailabilityChecked;
        internal bool isVisibleChildNodeAvailabilityChecked;

        internal bool ShouldUpdateChildNodes;

        private int level;
        private int yAmountCache;
        private int maxLevel;
        private bool isExpanded;
        private bool? isChecked;
        private object content;
        private bool hasChildNodes;
        private bool showExpanderAnimation;
        private TreeViewNodeCollection childNodes;
        private bool isSelected;
        private TreeViewNode parentNode;
        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property has been changed of TreeViewNode.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        internal event TreeViewNodePropertyChangedEventHandler TreeViewNodePropertyChanged;

        internal event TreeViewNodeChildNodesCollectionChangedEventHandler TreeViewNodeChildNodesCollectionChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether ExpanderView should animate the expand and collapse operations.
        /// </summary>
        /// <value>A flag indicating ExpanderView should  animate the expand and collapse
        /// operations</value>
        public bool ShowExpanderAnimation
        {
            get 
            { 
                return showExpanderAnimation; 
            }

            set 
            {
                this.showExpanderAnimation = value;
            }
        }

        /// <summary>
        /// Gets the level of the Node.
        /// </summary>
        /// <value>Indicates the actual level of this node in the TreeView</value>
        public int Level
        {
            get
            {
                return level;
            }

            internal set
            {
                this.level = value;
                this.RaisedOnPropertyChanged("Level");
            }
        }


        /// <summary>
        /// Gets The amount of the visible nodes of this node.
        /// </summary>
        public int VisibleNodesCount
        {
            get { return this.IsExpanded ? this.GetAllVisibleDescendantsCount() : 0; }
        }

        /// <summary>
        /// Gets or sets the child nodes of this node.
        /// </summary>
        /// <value>TreeViewNodeCollection class object holds child nodes this node</value>
        public TreeViewNodeCollection ChildNodes
        {
            get
            {
                // Created on first read, so ChildNodes never returns null. An empty collection
                // keeps hasChildNodes false.
                if (childNodes == null)
                {
                    childNodes = new TreeViewNodeCollection();
                    childNodes.ParentNode = this;
                    this.hasChildNodes = false;
                }

                return this.childNodes;
            }

            set
            {
                // The assigned collection takes this node as its parent. hasChildNodes is true
                // only for a non-empty collection, and it is updated without raising
                // "HasChildNodes".
                this.childNodes = value;
                if (this.childNodes != null)
                    this.childNodes.ParentNode = this;
                this.hasChildNodes = value != null && value.Count > 0;
            }
        }

        /// <summary>
        /// Gets The parent node of this node.
        /// </summary>
        public TreeViewNode ParentNode
        {
            get
            {
                return this.parentNode;
            }

            internal set
            {
                this.parentNode = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether this node is expanded to show all child nodes.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }

            set
            {
                // Raises "IsExpanded" only when the value actually changes.
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                    this.RaisedOnPropertyChanged("IsExpanded");
                }
            }
        }

        /// <summary>
        /// Gets or sets the checked state of this node.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                // The public setter passes true, so a user change marks this node's children for
                // update. Internal callers of SetIsChecked default to false.
                SetIsChecked(value, true);
            }
        }

        /// <summary>
        /// Gets or sets the real content of this node.
        /// </summary>
        /// <value>Stores the content of this entry, which can be any Object type</value>
        public object Content
        {
            get
            {
                return content;
            }

            set
            {
                // Unsubscribes from the old content first, so changes on replaced content are no
                // longer forwarded from this node.
                if (content != null)
                {
                    INotifyPropertyChanged property = content as INotifyPropertyChanged;
                    if (property != null)
                        property.PropertyChanged -= Content_PropertyChanged;
                }
                content = value;
                if (content != null)
                {
                    INotifyPropertyChanged property = content as INotifyPropertyChanged;
                    if (property != null)
                        property.PropertyChanged += Content_PropertyChanged;
                }
                // Content that is itself a collection, other than text, becomes the child item
                // source. Any other content, or null, sets the source to null.
                this.childItemSource = content is string ? null : content as IEnumerable;
                // "Content" is raised even when the same value is assigned again.
                this.RaisedOnPropertyChanged("Content");
            }
        }

        /// <summary>
        /// Gets or sets a flag indicates this node has any child nodes.
        /// </summary>
        public bool HasChildNodes
        {
            get
            {
                return hasChildNodes;
            }

            set
            {
                // Raises on every set, even with the same value. RaisedOnPropertyChanged also
                // resets the Y-amount cache for this property.
                this.hasChildNodes = value;
                this.RaisedOnPropertyChanged("HasChildNodes");
            }
        }

        /// <summary>
        /// Gets or sets the source of the child items of this node.
        /// </summary>
        internal IEnumerable ChildItemSource
        {
            get
            {
                return this.childItemSource;
            }

            set
            {
                this.childItemSource = value;
                this.RaisedOnPropertyChanged("ChildItemSource");
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether this node is selected.
        /// </summary>
        internal bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                // Raises "IsSelected" on every set, even if the value is unchanged.
                this.isSelected = value;
                this.RaisedOnPropertyChanged("IsSelected");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Populates the child nodes.
        /// </summary>
        /// <param name="childItems">The child items.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="childItems"/> cannot be null.</exception>
        public void PopulateChildNodes(IEnumerable childItems)
        {
            // A null source throws. An empty source adds nothing.
            if (childItems == null)
                throw new ArgumentNullException("childItems");

            ChildNodes.AddRangeToLast(childItems);
        }

        /// <summary>
        /// Releases all resources used by the <see cref="TreeViewNode" />.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Raised On Property Changed
        /// </summary>
        /// <param name="propertyName">The name of the property which has changed its value</param>
        public void RaisedOnPropertyChanged(string propertyName)
        {
            // A change in whether the node has children resets the cached Y amount before the
            // change is reported to the node's listeners and upward.
            if (propertyName == "HasChildNodes")
                this.ResetYAmount();
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            this.NotifyPropertyChangeToRootNode(propertyName);
        }

        /// <summary>
        /// Sets the node dirty.
        /// </summary>
        public void SetDirty()
        {
            return;
        }
        #endregion

        #region Internal Methods     
        /// <summary>
        /// Walks to the topmost ancestor and raises the change there, with this node as the changed
        /// node. A node with no parent raises nothing.
        /// </summary>
        internal void NotifyPropertyChangeToRootNode(string propertyName)
        {
            var node = this;
            node = node.ParentNode;
            if (node != null)
            {
                while (node.ParentNode != null)
                {
                    node = node.ParentNode;
                }
                node.NotifyPropertyChangedToRootNode(this, propertyName);
            }
        }

        internal void NotifyCollectionChangedToRootNode(TreeViewNode node, int count, NotifyCollectionChangedEventArgs args)
        {
            // The recalculation runs on the topmost ancestor, never on the node passed in. It does
            // nothing when that node has no parent.
            var newNode = node.ParentNode;
            if (newNode != null)
            {
                while (newNode.ParentNode != null)
                {
                    newNode = newNode.ParentNode;
                }
                newNode.RecalculateMaxLevel();
                newNode.ResetYAmount();
            }
        }

        internal void NotifyPropertyChangedToRootNode(TreeViewNode node, string propertyName, PropertyChangeNotificationSource notificationSource = PropertyChangeNotificationSource.Node)
        {
            // Only handlers attached to this node are called. They receive the node that changed,
            // the notification source and the args.
            if (TreeViewNodePropertyChanged != null)
            {
                var args = new TreeViewNodePropertyChangedEventArgs(node, propertyName, notificationSource);
                TreeViewNodePropertyChanged(node, notificationSource, args);
            }
        }

        internal void RecalculateMaxLevel()
        {
            // The counter starts at zero for each full recalculation and is passed by reference
            // through the recursive overload.
            var counter0 = 0;
            RecalculateMaxLevel(this, ref counter0);
            this.maxLevel = counter0;
        }

        internal void SetDirtyOnExpandOrCollapse()
        {
        }

        internal void SetIsChecked(bool? value, bool canUpdateChildNodes = false)
        {
            // Nothing is raised when the value is unchanged. ShouldUpdateChildNodes is then
            // cleared, so a repeated set does not cascade to the children.
            if (isChecked != value)
            {
                isChecked = value;
                if (canUpdateChildNodes)
                    this.ShouldUpdateChildNodes = true;
                // Any real change marks the child-node availability as checked.
                this.isChildNodeAvailabilityChecked = true;
                this.RaisedOnPropertyChanged("IsChecked");
            }
            else
                this.ShouldUpdateChildNodes = false;
        }

        /// <summary>
        /// Dispose the memory occupied my TreeViewNode
        /// </summary>
        /// <param name="disposing">if set to <c>true</c>, indicated disposable
        /// object is getting disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion

        #region Private Methods

        private void RecalculateYAmount()
        {
            // The counter starts at zero for each full recalculation.
            var counter0 = 0;
            RecalculateYAmount(this, ref counter0);
            this.yAmountCache = counter0;
        }

        private void RecalculateYAmount(TreeViewNode node, ref int counter0)
        {
            // Counts each child, and the children of expanded children, as one row each.
            foreach (var child in node.ChildNodes)
            {
                counter0++;
                if (child.IsExpanded)
                    RecalculateYAmount(child, ref counter0);
            }
        }

        private void RecalculateMaxLevel(TreeViewNode node, ref int counter0)
        {
            // Links each descendant to its parent one level below it and keeps the deepest level.
            foreach (var child in node.ChildNodes)
            {
                child.parentNode = node;
                if (child.Level != node.Level + 1)
                    child.Level = node.Level + 1;
                if (child.Level > counter0)
                    counter0 = child.Level;
                RecalculateMaxLevel(child, ref counter0);
            }
        }

        private void Content_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises the content's property name with this node as the sender, so listeners on
            // the node see changes made inside its content.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(e.PropertyName));
        }
        #endregion
    }
}
