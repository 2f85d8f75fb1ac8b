using Syncfusion.TreeView.Engine;
using System;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// The QueryNodeSizeEventArgs class
    /// </summary>
    [Preserve(AllMembers = true)]
    public class QueryNodeSizeEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Height and Handled are writable so a handler can supply a row height. Node and
        /// TreeNodeInfo are set internally.
        /// </summary>
        private TreeViewNode node;

        private double height;

        private bool isHandled;

        private ITreeItemView treeItemView;
        #endregion
        
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryNodeSizeEventArgs" /> class.
        /// </summary>
        public QueryNodeSizeEventArgs()
        {
        }
        #endregion
        
        #region Properties

        /// <summary>
        /// Gets current node details.
        /// </summary>
        /// <value>
        /// The node.
        /// </value>
        public TreeViewNode Node
        {
            get
            {
                return this.node;
            }

            internal set
            {
                this.node = value;
            }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public double Height
        {
            get
            {
                return height;
            }

            // The value is stored as given. No range is enforced here, so zero or negative heights
            // pass through.
            set
            { 
                height = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the event is handled
        /// </summary>
        public bool Handled
        {
            get
            {
                return isHandled;
            }

            set
            {
                isHandled = value;
            }
        }

        /// <summary>
        /// Internal link to the item view being measured. It is not visible to handlers outside the
        /// assembly.
        /// </summary>
        internal ITreeItemView TreeNodeInfo
        {
            get
            {
                return this.treeItemView;
            }
            set
            {
                this.treeItemView = value;
            }
        }
        #endregion
    }
} 
