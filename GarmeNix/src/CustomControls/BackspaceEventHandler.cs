using System;

namespace GarmeNix.CustomControls
{
    /// <summary>
    /// Raised by an OTP box when backspace is pressed in it.
    /// </summary>
    public delegate void BackspaceEventHandler(object sender, EventArgs e);
}
