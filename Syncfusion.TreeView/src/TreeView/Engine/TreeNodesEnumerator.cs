/*
 * Enumerates TreeViewNode items starting from a root node collection, keeping the current node, a
 * following node and a traversal helper as shared state. Reset restores the collection passed to
 * the constructor and clears the other three. The protected Dispose overload releases the helper
 * when disposing.
 */
using System.Collections.Generic;

namespace Syncfusion.TreeView.Engine
{
    internal partial class TreeNodesEnumerator : IEnumerator<TreeViewNode>
    {
        #region Fields        
        private TreeNodesTraversalHelper helper;

        private TreeViewNode current;

        private TreeViewNode next;
        /// <summary>
        /// Keeps the constructor's collection so that Reset can restore RootNodes even after that
        /// property is reassigned.
        /// </summary>
        private TreeViewNodeCollection ar;
        #endregion

        #region Constructor
        public TreeNodesEnumerator(TreeViewNodeCollection nodes)
        {
            RootNodes = nodes;
            this.ar = nodes;
        }
        #endregion

        #region Properties

        public TreeViewNodeCollection RootNodes { get; private set; }  

        /// <summary>
        /// Null after construction and after Reset.
        /// </summary>
        public TreeViewNode Current { get { return current; } }
        #endregion

        #region Public Methods
        public void Dispose()
        {
        }

        public void Reset()
        {
            RootNodes = this.ar;
            helper = null;
            current = default(TreeViewNode);
            next = default(TreeViewNode);
        }

        object System.Collections.IEnumerator.Current
        {
            get { return current; }
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (this.helper != null)
                {
                    this.helper.Dispose();
                    this.helper = null;
                }
            }
        }
        #endregion
    }
}
