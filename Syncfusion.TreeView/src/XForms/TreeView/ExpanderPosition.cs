using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Represents the position of expander icon.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum ExpanderPosition
    {
        /// <summary>
        /// Specifies that the position is at beginning of the Node.
        /// </summary>
        Start = 0,

        /// <summary>
        /// Specifies that the position is at ending of the Node.
        /// </summary>
        End = 1
    }
}
