using System;

namespace Syncfusion.TreeView.Engine
{
    /// <summary>
    /// Walks the shown nodes from the root collection it was created with, in display order.
    /// Dispose has nothing to release here.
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

        #region Methods

        /// <summary>
        /// Gets the shown node after the given one (the first root for null), or null at the end:
        /// an expanded node's first child, else the next sibling of the node or of an ancestor.
        /// </summary>
        public TreeViewNode GetNextNode(TreeViewNode node)
        {
            if (node == null)
                return rootNodes.Count > 0 ? rootNodes[0] : null;
            if (node.IsExpanded && node.ChildNodes.Count > 0)
                return node.ChildNodes[0];
            while (node != null)
            {
                var siblings = rootNodes.Contains(node) ? rootNodes : node.ParentNode != null ? node.ParentNode.ChildNodes : null;
                if (siblings == null)
                    return null;
                var index = siblings.IndexOf(node);
                if (index + 1 < siblings.Count)
                    return siblings[index + 1];
                if (siblings == rootNodes)
                    return null;
                node = node.ParentNode;
            }

            return null;
        }

        #endregion

        #region IDisposable Members
        public void Dispose()
        {
        }
        #endregion
    }
}
