using System;
using Syncfusion.TreeView.Engine;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
	/// <summary>
    /// An class that holds the particulars of eventargs for ItemHolding events of <see cref="ItemHoldingEventArgs"/>.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ItemHoldingEventArgs : EventArgs
	{
        #region Fields
        /// <summary>
        /// Node and Position are set internally. Handlers can write back only Handled.
        /// </summary>
        private TreeViewNode node;
        private Point position;
        private bool isHandled;

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemHoldingEventArgs" /> class.
        /// </summary>
        public ItemHoldingEventArgs()
		{
		}

        #endregion
        #region Properties
        /// <summary>
        /// Gets original node of item holding event
        /// <value>
        /// The node.
        /// </value>
        /// </summary>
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
        /// Gets The holding position.
        /// </summary>
        public Point Position
        {
            get
            {
                return position;
            }
            internal set
            {
                position = value;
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
            // A handler sets this to true to report that the long press was handled.
            set
            {
                isHandled = value;
            }
        }
        #endregion
    }
}
