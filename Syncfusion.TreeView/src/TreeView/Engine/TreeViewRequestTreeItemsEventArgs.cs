namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Provides data for the RequestTreeItems event.
    /// </summary>
    internal class TreeViewRequestTreeItemsEventArgs : EventArgs
    {
        #region private Variables

        private TreeViewNode parentNode;

        private bool canAddChildNode = false;

        private object parentItem;

        private IEnumerable childItems;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves ParentNode null and CanAddChildNode false; the unbound view builds nothing for
        /// such a request.
        /// </summary>
        public TreeViewRequestTreeItemsEventArgs(object parentItem)
        {
            this.parentItem = parentItem;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewRequestTreeItemsEventArgs"/> class.
        /// </summary>
        /// <param name="parentNode">Parent node<see cref="TreeViewNode"/> as parameter.</param>
        /// <param name="parentItem">Item of the parent node.</param>
        /// <param name="addChildNode">Boolean value of type <see cref="bool"/></param>
        public TreeViewRequestTreeItemsEventArgs(TreeViewNode parentNode, object parentItem, bool addChildNode)
        {
            this.parentNode = parentNode;
            this.parentItem = parentItem;
            // The node-based request is always created with this set to true.
            CanAddChildNode = addChildNode;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the ParentNode <see cref="TreeViewNode"/>.
        /// </summary>
        /// <value>The parent node. </value>
        public TreeViewNode ParentNode
        {
            get { return parentNode; }
        }

        /// <summary>
        /// Gets the ParentItem <see cref="object"/>.
        /// </summary>
        /// <value>The parentItem.</value>
        public object ParentItem
        {
            get { return parentItem; }
        }

        /// <summary>
        /// Gets or sets the ChildItems<see cref="IEnumerable"/>
        /// </summary>
        public IEnumerable ChildItems
        {
            // Filled in by whoever handles the request. While it is null, neither the unbound nor
            // the nested view creates nodes.
            get { return childItems; }
            set { childItems = value; }
        }

        /// <summary>
        /// Gets or sets the CanAddItems <see cref="bool"/>
        /// </summary>
        internal bool CanAddChildNode
        {
            get { return canAddChildNode; }
            set { canAddChildNode = value; }
        }

        #endregion
    }
}
