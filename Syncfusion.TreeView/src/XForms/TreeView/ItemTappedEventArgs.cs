using System;
using Syncfusion.TreeView.Engine;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
	/// <summary>
    /// An class that holds the particulars of eventargs for ItemTapped events of <see cref="ItemTappedEventArgs"/>.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemTappedEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Node and Position are set only inside the assembly. Handled is the one value a handler
        /// can write back.
        /// </summary>
        private TreeViewNode node;
        private Point position;
        private bool isHandled;
        #endregion
        
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemTappedEventArgs" /> class.
        /// </summary>

        public ItemTappedEventArgs()
        {
        }
        #endregion

        #region Properties
        
        /// <summary>
        /// Gets the node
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
        /// Gets a point position of treeview item tapped.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        public Point Position
        {
            get
            {
                return this.position;
            }

            internal set
            {
                this.position = value;
            }
        }

        /// <summary>
        ///  Gets or sets a value indicating whether an ItemTapped event has been handled elsewhere and should not be processed by the TreeView.
        /// </summary>
        public bool Handled
        {
            get
            {
                return isHandled;
            }

            // A handler sets this to true to report that the tap was handled elsewhere.
            set
            {
                isHandled = value;
            }
        }

        #endregion
    }
}
