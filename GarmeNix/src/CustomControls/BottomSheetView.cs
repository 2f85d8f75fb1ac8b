using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    /// <summary>
    /// A panel kept hidden at the bottom of a page until shown, at a given height or its own.
    /// </summary>
    public class BottomSheetView : ContentView
    {
        public BottomSheetView()
        {
            IsVisible = false;
        }

        public void Show(double height = -1, bool animate = false)
        {
            HeightRequest = height;
            IsVisible = true;
        }
    }
}
