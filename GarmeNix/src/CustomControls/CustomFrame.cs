/*
 * Frame whose new CornerRadius takes a per-corner CornerRadius value instead of Frame's single
 * float, kept in its own write-only bindable property.
 */
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    public class CustomFrame : Frame
    {
        public static new readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(CustomFrame));

        public CustomFrame()
        {
        }

        public new CornerRadius CornerRadius
        {
            set { SetValue(CornerRadiusProperty, value); }
        }
    }
}
