/*
 * Entry that raises OnBackspace whenever OnBackspacePressed is called; with no subscribers the
 * call does nothing.
 */
using System;
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    public partial class CustomEntryOTP : Entry
    {
        public event BackspaceEventHandler OnBackspace;

        public CustomEntryOTP()
        {
        }

        public void OnBackspacePressed()
        {
            if (OnBackspace != null)
                OnBackspace(this, EventArgs.Empty);
        }
    }
}
