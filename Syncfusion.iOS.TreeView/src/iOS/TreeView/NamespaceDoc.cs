/*
 * Declares an empty internal class with no state or behavior.
 */
namespace Syncfusion.iOS.TreeView
{
    internal class NamespaceDoc
    {
        public NamespaceDoc()
        {
        }
    }
}
