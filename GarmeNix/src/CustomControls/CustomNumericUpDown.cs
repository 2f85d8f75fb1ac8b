/*
 * Adds no members to SfNumericUpDown; only its distinct type differs.
 */
using Syncfusion.SfNumericUpDown.XForms;

namespace GarmeNix.CustomControls
{
    public class CustomNumericUpDown : SfNumericUpDown
    {
        public CustomNumericUpDown()
        {
        }
    }
}
