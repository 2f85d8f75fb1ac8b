// Stands in for the vendor's navigation drawer (Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer): a Forms ContentView that shows its drawer content in place of its main content while open.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public class SfNavigationDrawer : ContentView
    {
        View main;

        public View DrawerContentView { get; set; }

        public bool IsOpen { get; private set; }

        public event EventHandler<CancelEventArgs> DrawerClosing;

        /// <summary>Opens a closed drawer and closes an open one.</summary>
        public void ToggleDrawer()
        {
            if (IsOpen)
            {
                var closing = new CancelEventArgs();
                DrawerClosing?.Invoke(this, closing);
                if (closing.Cancel)
                    return;
            }
            if (!IsOpen)
                main = Content;
            IsOpen = !IsOpen;
            Content = IsOpen ? DrawerContentView : main;
        }
    }

    public class CancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}
