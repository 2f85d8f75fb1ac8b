using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Represents the position of requested node to be scrolled
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum ScrollToPosition
    {
        /// <summary>
        /// Ensures that the requested node is visible at the beginning or at left of the TreeView.
        /// </summary>
        Start = 0,

        /// <summary>
        /// Ensures that the requested node is visible in the visible portion of the TreeView.
        /// </summary>
        MakeVisible,

        /// <summary>
        /// Ensures that the requested node is visible at the middle of the TreeView.
        /// </summary>
        Center,

        /// <summary>
        /// Ensures that the requested node is visible at the end or at the right of the TreeView.
        /// </summary>
        End
    }
}
