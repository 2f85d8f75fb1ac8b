// Stands in for the vendor's popup (Syncfusion.SfPopupLayout.XForms.SfPopupLayout): a Forms ContentView shown while IsOpen.
using Xamarin.Forms;

namespace Syncfusion.SfPopupLayout.XForms
{
    public class SfPopupLayout : ContentView
    {
        /// <summary>
        /// Only this view's own visibility follows IsOpen; in Syncfusion's popup the content stays
        /// shown and IsOpen shows a separate PopupView.
        /// </summary>
        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopupLayout), false,
                propertyChanged: (b, o, n) => ((SfPopupLayout)b).IsVisible = (bool)n);

        public SfPopupLayout()
        {
            IsVisible = false;
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }
    }
}
