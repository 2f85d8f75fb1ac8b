namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using Syncfusion.TreeView.Engine.Helpers;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;

    /// <summary>
    /// Represents a collection of TreeViewNode.
    /// </summary>
    public partial class TreeViewNodeCollection : Collection<TreeViewNode>, IDisposable
    {
        #region Fields

        #region Internal Fields

        /// <summary>
        /// Indicates the current node which owns the <see cref="TreeViewNodeCollection"/>. 
        /// </summary>
        protected internal TreeViewNode ParentNode;

        #endregion

        /// <summary>
        /// Indicates whether the process <see cref="TreeViewNodeCollection."/> should suspended or not.
        /// </summary>
        private bool isInSuspend;

        /// <summary>
        /// Indicates child items of ParentNode.
        /// </summary>
        private object childItems;

        #endregion

        #region Events
       
        #region Internal Events

        internal event TreeViewNodeChildNodesCollectionChangedEventHandler NodeCollectionChanged;

        internal event TreeViewNodePropertyChangedEventHandler NodePropertyChanged;

        #endregion

        #endregion

        #region Properties

        #region Internal Properties

        /// <summary>
        /// Sets the child nodes to the respective nodes in Proctected internal mode.
        /// </summary>
        internal object ChildItems
        {
            // Moves the CollectionChanged subscription from the old source to the new one. The
            // same instance is ignored, which avoids a double subscription.
            set
            {
                if (childItems != value)
                {
                    if (childItems != null && childItems is INotifyCollectionChanged)
                    {
                        (childItems as INotifyCollectionChanged).CollectionChanged -= ChildItems_CollectionChanged;
                    }

                    childItems = value;

                    if (childItems != null && childItems is INotifyCollectionChanged)
                    {
                        (childItems as INotifyCollectionChanged).CollectionChanged += ChildItems_CollectionChanged;
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewNodeCollection" /> class.
        /// </summary>
        public TreeViewNodeCollection()
        {
        }

        /// <summary>
        /// A null parent gives a collection with no owner and no subscriptions. Otherwise the
        /// owner's events stay wired until Dispose(true).
        /// </summary>
        public TreeViewNodeCollection(TreeViewNode parentNode)
        {
            if (parentNode == null)
                return;
            this.ParentNode = parentNode;
            this.ParentNode.TreeViewNodePropertyChanged += new TreeViewNodePropertyChangedEventHandler(Node_PropertyChanged);
            this.ParentNode.TreeViewNodeChildNodesCollectionChanged += new TreeViewNodeChildNodesCollectionChangedEventHandler(Node_TreeViewNodeChildNodesCollectionChanged);
        }


        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Removes a range of elements from the System.Collections.ObjectModel.Collection
        /// </summary>
        /// <param name="index">Indicates the node to start.</param>
        /// <param name="count">Indicates the number of nodes to remove.</param>
        public void RemoveRange(int index, int count)
        {
            // Removes at the same index each time because later items shift down. Index 2 with
            // count 3 removes the original items 2, 3 and 4, each with its own Remove
            // notification.
            for (int i = 0; i < count; i++)
            {
                this.RemoveItem(index);
            }
        }

        /// <summary>
        /// Moves the item at the specified index to a new location in the collection.
        /// </summary>
        /// <param name="oldIndex">Index of the node that has to be moved</param>
        /// <param name="index">Index of the node that had been placed at the position of the moving node</param>
        public void Move(int oldIndex, int index)
        {
            if (oldIndex == index)
                return;
            // Implemented as a removal then an insertion, so listeners see Remove then Add rather
            // than Move. The target index applies after the removal.
            var node = this[oldIndex];
            RemoveItem(oldIndex);
            Insert(index, node);
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Internal Methods
        /// <summary>
        /// Suspends the nodes to process.
        /// </summary>
        internal void Suspend()
        {
            // Blocks only RaiseCollectionChanged; the notifications from insert and remove are
            // still raised.
            this.isInSuspend = true;
        }

        /// <summary>
        /// Resumes the nodes to process
        /// </summary>
        internal void Resume()
        {
            this.isInSuspend = false;
        }

        /// <summary>
        /// Raises the collection changed.
        /// </summary>
        /// <param name="node">Node where the <see cref="NotifyCollectionChangedEventArgs"/> should be raised.</param>
        /// <param name="count"> Indicates the number of descendant nodes to add or remove.</param>
        /// <param name="e">Content to which changes has to be occur.</param>
        internal void RaiseCollectionChanged(TreeViewNode node, int count, NotifyCollectionChangedEventArgs e)
        {
            // With no subscriber, or while suspended, HasChildNodes is not refreshed either.
            if (this.NodeCollectionChanged != null && !isInSuspend)
            {
                this.NodeCollectionChanged(node, count, e);
                this.SetHasChildNodes(node);
            }
        }

        /// <summary>
        /// Propogates the collection changed content to the roontNode of collection changed class <see cref="NotifyCollectionChangedEventArgs"/>.
        /// </summary>
        internal void NotifyCollectionChangedToRootNode(TreeViewNode node, int count, NotifyCollectionChangedEventArgs args)
        {
            this.OnCollectionChanged(args);
        }

        /// <summary>
        /// Inserts the item.
        /// </summary>
        /// <param name="index">The index at which item to be inserted.</param>
        /// <param name="node">The node that has to be inserted.</param>
        protected override void InsertItem(int index, TreeViewNode node)
        {
            // Null nodes are dropped without any notification.
            if (node == null)
                return;
            base.InsertItem(index, node);
            SetParentNode(node);

            SetHasChildNodes(node);

            // The node is wired before Add is raised, so handlers reacting to Add already receive
            // its later changes.
            this.WireEvents(node);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, node, index));
            // When the grandparent has exactly one child, that child is marked as having children.
            if (ParentNode != null && ParentNode.ParentNode != null && ParentNode.ParentNode.ChildNodes != null && ParentNode.ParentNode.ChildNodes.Count == 1)
            {
                //Avoids a null Node.Index when the node is a group node.
                if (ParentNode.ParentNode.ChildNodes[0].Item != null || !ParentNode.ParentNode.ChildNodes[0].IsGroupNode)
                    ParentNode.ParentNode.ChildNodes[0].HasChildNodes = true;
            }
        }

        /// <summary>
        /// Clears the items.
        /// </summary>
        protected override void ClearItems()
        {
            int count = Items.Count;
            int index = 0;
            // Removes at index 0 until empty, so every node is unwired and reported separately;
            // three nodes give three Remove notifications, all at index 0.
            while (count > 0)
            {
                this.RemoveItem(index);
                count = Items.Count;
            }
        }

        /// <summary>
        /// Removes the item.
        /// </summary>
        /// <param name="index">The index to remove.</param>
        protected override void RemoveItem(int index)
        {
            // Removing from an empty collection does nothing.
            if (Items.Count == 0)
                return;

            var node = this[index];

            base.RemoveItem(index);

            // The owner loses its HasChildNodes flag as soon as its last child is removed.
            if (this.ParentNode != null && this.ParentNode.ChildNodes != null && this.ParentNode.ChildNodes.Count == 0)
                this.ParentNode.HasChildNodes = false;

            UnWireEvents(node);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, node, index));
        }

        /// <summary>
        /// Sets the item.
        /// </summary>
        /// <param name="index">he index to set.</param>
        /// <param name="item">The item.</param>
        protected override void SetItem(int index, TreeViewNode item)
        {
            // The replaced node is unwired and reported removed before the new one is stored. The
            // Add is raised without an index.
            if (this.Items.Count != 0)
            {
                var node = this[index];

                if (node != null)
                {
                    UnWireEvents(node);
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, node, index));
                }
            }

            if (item == null)
                return;

            base.SetItem(index, item);
            SetParentNode(item);

            SetHasChildNodes(item);

            this.WireEvents(item);
            
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        /// <summary>
        /// Disposes the core components.
        /// </summary>
        /// <param name="isDisposing">Indicates whether the instance is currently on process or not.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Items are cleared even when isDisposing is false; the owner's events are removed
            // only on an explicit dispose.
            this.ClearItems();
            this.ChildItems = null;
            if (isDisposing && this.ParentNode != null)
            {
                this.ParentNode.TreeViewNodePropertyChanged -= new TreeViewNodePropertyChangedEventHandler(Node_PropertyChanged);
                this.ParentNode.TreeViewNodeChildNodesCollectionChanged -= new TreeViewNodeChildNodesCollectionChangedEventHandler(Node_TreeViewNodeChildNodesCollectionChanged);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the HasChildNodes property of each node to true or false based on Conditions.
        /// </summary>
        /// <param name="node">Indicates whether the instance is on process or not.</param>
        private void SetHasChildNodes(TreeViewNode node)
        {
            // A node has children when its ChildItems is queryable or is the owner's own item.
            // ParentNode must be set when ChildItems is non-null and not queryable.
            if (node.ChildItems != null && ((node.ChildItems is IEnumerable && node.ChildItems.IsQueryable()) || node.ChildItems == this.ParentNode.Item))
            {
                node.HasChildNodes = true;
            }
            else
            {
                // Otherwise the node's parent is marked when that parent's ChildItems is not
                // queryable.
                if (node.ParentNode != null && node.ParentNode.ChildItems != null && !node.ParentNode.ChildItems.IsQueryable())
                    node.ParentNode.HasChildNodes = true;
            }

        }

        /// <summary>
        /// Raises the node property changed from ItemTemplate.
        /// </summary>
        /// <param name="node">Indicates the node where the property has changed</param>
        /// <param name="notificationSource">Indicates the source from where the node property(or source) has changed.</param>
        /// <param name="e">Indicates the content that which has changed</param>
        private void RaiseNodePropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            if (this.NodePropertyChanged != null)
            {
                this.NodePropertyChanged(node, notificationSource, e);
            }
        }

        #endregion

        #region Event handlers

        private void Node_TreeViewNodeChildNodesCollectionChanged(TreeViewNode treeViewNode, int count, NotifyCollectionChangedEventArgs e)
        {
            this.OnCollectionChanged(e);
            this.SetHasChildNodes(treeViewNode);
        }

        private void Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e)
        {
            // ChildItems changes are handled here by re-expanding and are not forwarded; every
            // other property goes to NodePropertyChanged.
            if (e.PropertyName == "ChildItems")
            {
                if (this.ParentNode != null && this.ParentNode.IsExpanded.IsNotNullAndTrue() && (!this.ParentNode.HasChildNodes || this.ParentNode.ChildNodes.Count > 0))
                {
                    if (node.IsExpanded != true)
                        return;
                    if (ParentNode.Index != 0 && ParentNode.IsExpanded == true)
                        node.notificationsource = PropertyChangeNotificationSource.ChildNodesCollectionCollectionChanged;
                    // Setting false then true forces a real change, so the expand path runs again
                    // even for an expanded node.
                    node.IsExpanded = false;
                    node.IsExpanded = true;
                }
                else
                {
                    // A queryable child collection is left alone. Otherwise the owner is collapsed
                    // and then re-expanded only if it was expanded before.
                    if (ParentNode == null || (ParentNode.ChildNodes != null && ParentNode.ChildNodes.IsQueryable()))
                        return;
                    var nodeExpansionState = ParentNode.IsExpanded;
                    ParentNode.IsExpanded = false;
                    if (nodeExpansionState == true)
                        ParentNode.IsExpanded = true;
                }
            }
            else
            {
                this.RaiseNodePropertyChanged(node, notificationSource, e);
            }
        }

        private void ChildItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only a Move with both item lists non-empty and different indexes is handled here.
            if (e.Action == NotifyCollectionChangedAction.Move && e.OldItems.IsNotNullOrEmpty() && e.NewItems.IsNotNullOrEmpty())
            {
                if (e.OldStartingIndex != e.NewStartingIndex)
                {
                    if (this.ParentNode.ParentNode == null)
                    {
                        NotifyCollectionChangedEventArgs eventArgs = new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, e.NewStartingIndex, e.OldStartingIndex);
                        this.ParentNode.ChildNodes.NotifyCollectionChangedToRootNode(this.ParentNode, e.NewItems.Count, eventArgs);
                    }
                    else
                    {
                        // Below the top level, both indexes are offset by the owner's TotalCount.
                        // With TotalCount 5, a move from 1 to 3 is reported as 6 to 8.
                        NotifyCollectionChangedEventArgs eventArgs = new NotifyCollectionChangedEventArgs(e.Action, e.NewItems, e.NewStartingIndex + this.ParentNode.TotalCount, e.OldStartingIndex + this.ParentNode.TotalCount);
                        this.ParentNode.ChildNodes.NotifyCollectionChangedToRootNode(this.ParentNode, e.NewItems.Count, eventArgs);
                    }
                }
            }
        }
        #region WireEvents

        /// <summary>
        /// Wires the events.
        /// </summary>
        /// <param name="node">The node.</param>
        private void WireEvents(TreeViewNode node)
        {
            if (node == null)
                return;

            // Removing before adding keeps exactly one subscription even if the node is wired
            // twice, because delegates to the same method on the same target compare equal.
            node.TreeViewNodePropertyChanged -= new TreeViewNodePropertyChangedEventHandler(Node_PropertyChanged);
            node.TreeViewNodePropertyChanged += new TreeViewNodePropertyChangedEventHandler(Node_PropertyChanged);

            node.TreeViewNodeChildNodesCollectionChanged -= new TreeViewNodeChildNodesCollectionChangedEventHandler(Node_TreeViewNodeChildNodesCollectionChanged);
            node.TreeViewNodeChildNodesCollectionChanged += new TreeViewNodeChildNodesCollectionChangedEventHandler(Node_TreeViewNodeChildNodesCollectionChanged);
        }

        #endregion

        #region Unwire Events
        private void UnWireEvents(TreeViewNode node)
        {
            if (node == null)
                return;

            node.TreeViewNodePropertyChanged -= new TreeViewNodePropertyChangedEventHandler(Node_PropertyChanged);
            node.TreeViewNodeChildNodesCollectionChanged -= new TreeViewNodeChildNodesCollectionChangedEventHandler(Node_TreeViewNodeChildNodesCollectionChanged);
        }

        #endregion

        #endregion

        #endregion
    }
}
