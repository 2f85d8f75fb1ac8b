using System;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Represents the hold save settings for the double tap.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Flags]
    public enum HoldGestureSettings
    {
        /// <summary>
        /// Enables the hold gesture.
        /// </summary>
        Hold = 0,

        /// <summary>
        /// Enables the hold gesture with mouse.
        /// </summary>
        HoldWithMouse = 1
    }
}
