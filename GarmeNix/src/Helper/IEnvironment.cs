/*
 * Contract for setting the status bar color and whether its tint is dark.
 */
namespace GarmeNix.Helper
{
    public interface IEnvironment
    {
        void SetStatusBarColor(System.Drawing.Color color, bool darkStatusBarTint);
    }
}
