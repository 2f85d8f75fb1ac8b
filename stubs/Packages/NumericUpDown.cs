// Stands in for the vendor's numeric up-down box (Syncfusion.SfNumericUpDown.XForms.SfNumericUpDown): a Forms Entry taking numbers.
using Xamarin.Forms;

namespace Syncfusion.SfNumericUpDown.XForms
{
    public class SfNumericUpDown : Entry
    {
        public SfNumericUpDown()
        {
            Keyboard = Keyboard.Numeric;
        }
    }
}
