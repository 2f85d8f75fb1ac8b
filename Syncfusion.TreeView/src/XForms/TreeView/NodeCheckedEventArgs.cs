using System;
using Syncfusion.TreeView.Engine;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// A class that holds the arguments for the NodeChecked event of the <see cref="NodeCheckedEventArgs"/>.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class NodeCheckedEventArgs : EventArgs
    {
        #region Fields
        
        /// <summary>
        /// Node is set only inside the assembly. Handlers read it to learn which node's check state
        /// changed.
        /// </summary>
        private TreeViewNode node; 
        #endregion
        
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeCheckedEventArgs" /> class.
        /// </summary>
        public NodeCheckedEventArgs()
        {
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Gets original node of NodeCheckedEventArgs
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
