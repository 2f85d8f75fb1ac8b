/*
 * Walks the shown nodes lazily: the first call builds the traversal helper over RootNodes, and
 * each call keeps one node ahead so the walk knows when it ends.
 */
namespace Syncfusion.TreeView.Engine
{
    internal partial class TreeNodesEnumerator
    {
        #region Public Methods

        /// <summary>
        /// Moves to the next shown node, in display order.
        /// </summary>
        public bool MoveNext()
        {
            if (helper == null)
            {
                helper = new TreeNodesTraversalHelper(RootNodes);
                next = helper.GetNextNode(null);
            }

            // Once next is null, current stays null, so every later call also returns false.
            current = next;
            if (current != null)
                next = helper.GetNextNode(current);
            return current != null;
        }

        #endregion
    }
}
