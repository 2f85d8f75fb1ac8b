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
        Node = 0
    }
}
