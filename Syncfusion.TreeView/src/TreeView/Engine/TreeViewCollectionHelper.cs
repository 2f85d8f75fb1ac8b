/*
 * Defines an internal helper type that has only an empty parameterless constructor.
 */
namespace Syncfusion.TreeView.Engine
{
    internal class TreeViewCollectionHelper
    {
        public TreeViewCollectionHelper()
        {
        }
    }
}
