/*
 * Reads the "PageBackgroundColor" application resource and applies it to the current shell's
 * background.
 */
using Xamarin.Forms;

namespace GarmeNix.Views
{
    /// <summary>Gives the shell's bars the app's page colours.</summary>
    public static class ShellStyling
    {
        public static void Styling()
        {
            // Leaves the shell unchanged when no shell is current, or when the resource is missing
            // or is not a Color.
            if (Shell.Current != null && Application.Current.Resources.TryGetValue("PageBackgroundColor", out var background) && background is Color color)
                Shell.SetBackgroundColor(Shell.Current, color);
        }
    }
}
