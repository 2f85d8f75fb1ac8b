using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    /// <summary>The cart's panel: the bucket list's frame, shown once something is added, and the quantity added.</summary>
    public class CartView : ContentView
    {
        public CartView() => Content = BucketListFrame = new Frame { IsVisible = false };

        public Frame BucketListFrame { get; }
        public bool IsActive { get; set; }
        public bool IsCloseByEnabled { get; set; }
        public decimal Quantity { get; set; }

        /// <summary>The id of the position the cart's item closes.</summary>
        public string OriginalPosition { get; set; }
    }
}
