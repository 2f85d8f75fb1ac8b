// Stand-in of the vendor's iOS check box.
using UIKit;

namespace Syncfusion.iOS.Buttons
{
    public enum TapState
    {
        None,
        Pressed
    }

    /// <summary>
    /// Only holds its properties: a tap neither toggles IsChecked nor draws, unlike the vendor's
    /// box.
    /// </summary>
    public class SfCheckBox : UIView
    {
        public TapState TapState { get; set; }
        public bool? IsChecked { get; set; } = false;
        public float CheckedStrokeThickness { get; set; }
        public UIColor CheckedFillColor { get; set; }
        public UIColor CheckedStrokeColor { get; set; }
    }
}
