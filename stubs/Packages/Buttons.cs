// Stands in for the vendor's button (Syncfusion.XForms.Buttons.SfButton): a Forms Button.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Button
    {
    }
}
