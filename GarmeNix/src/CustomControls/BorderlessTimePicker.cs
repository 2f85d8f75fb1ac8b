/*
 * Adds no members to TimePicker; only its distinct type differs.
 */
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    public class BorderlessTimePicker : TimePicker
    {
        public BorderlessTimePicker()
        {
        }
    }
}
