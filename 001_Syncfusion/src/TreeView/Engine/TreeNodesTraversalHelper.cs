using System;

namespace Syncfusion.TreeView.Engine
{
    /// <summary>
    /// Holds the root collection it was created with. Dispose has nothing to release here.
    /// </summary>
    internal class TreeNodesTraversalHelper : IDisposable
    {
        #region Fields
        private TreeViewNodeCollection rootNodes;
        #endregion

        #region Constructor
        public TreeNodesTraversalHelper(TreeViewNodeCollection nodes)
        {
            this.rootNodes = nodes;
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion
    }
}
