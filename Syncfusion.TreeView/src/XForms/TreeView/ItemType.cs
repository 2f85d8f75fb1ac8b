using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Represents the type of the item.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum ItemType
    {
        /// <summary>
        /// Specifies the item type as Node. Each element in the Nodes collection is created or identified as a Node.
        /// </summary>
        Node = 0,

        /// <summary>
        /// Specifies every item type: a node at the top level or below.
        /// </summary>
        All = 1,

        /// <summary>
        /// Specifies a node at the top level, a child of the root.
        /// </summary>
        ChildNode = 2,

        /// <summary>
        /// Specifies a node below the top level.
        /// </summary>
        SubChildNode = 3
    }
}
