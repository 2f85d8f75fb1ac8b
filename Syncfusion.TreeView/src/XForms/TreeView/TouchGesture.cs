using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Enumerates the types of gesture to initiate drag gesture operation.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum TouchGesture
    {
        /// <summary>
        /// Initiates the tap gesture
        /// </summary>
        Tap,
        /// <summary>
        /// Initiates the double tap gesture
        /// </summary>
        DoubleTap,
        /// <summary>
        /// Initiates the hold gesture
        /// </summary>
        Hold
    }
}
