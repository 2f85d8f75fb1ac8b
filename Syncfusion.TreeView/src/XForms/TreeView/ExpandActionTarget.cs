using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Represents the target of expand action with in a TreeViewNode.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum ExpandActionTarget
    {
        /// <summary>
        /// Specifies that the expander icons as the target of expand action.
        /// </summary>
        Expander = 0,

        /// <summary>
        /// Specifies that the entire node as the target of expand action.
        /// </summary>
        Node = 1
    }
}
