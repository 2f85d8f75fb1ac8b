/*
 * Adds no members to Entry; only its distinct type differs.
 */
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    public class CustomEntry : Entry
    {
        public CustomEntry()
        {
        }
    }
}
