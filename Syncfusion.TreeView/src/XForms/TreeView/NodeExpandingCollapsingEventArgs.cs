using System.ComponentModel;
using Syncfusion.TreeView.Engine;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// A class that holds the arguments for the NodeExpanding and NodeCollapsing events of the <see cref="NodeExpandingCollapsingEventArgs"/>.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NodeExpandingCollapsingEventArgs : CancelEventArgs
    {
        #region Fields

        /// <summary>
        /// Inherits CancelEventArgs, so a handler can set Cancel. Node is set only inside the
        /// assembly because its setter is internal.
        /// </summary>
        private TreeViewNode node;

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeExpandingCollapsingEventArgs" /> class.
        /// </summary>
        #endregion
        #region Constructor        
        public NodeExpandingCollapsingEventArgs()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets original node of NodeExpandingcollapsigEventArgs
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
