using Syncfusion.TreeView.Engine;
using System;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// A class that holds the arguments for the NodeExpanded and NodeCollapsed events of the <see cref="NodeExpandedCollapsedEventArgs"/>.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NodeExpandedCollapsedEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Node is assigned internally and is read-only to handlers. These args carry no cancel
        /// flag.
        /// </summary>
        private TreeViewNode node;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeExpandedCollapsedEventArgs" /> class.
        /// </summary>

        public NodeExpandedCollapsedEventArgs()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets original node of NodeExpandedcollapsedEventArgs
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

        #endregion
    }
}
