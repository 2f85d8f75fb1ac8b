/*
 * An Entry that takes its font size and family from AppStyles when constructed.
 */
using GarmeNix.Resources;
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    public class XEntry : Entry
    {
        public XEntry()
        {
            this.FontSize = AppStyles.NORMAL_FONT_SIZE;
            this.FontFamily = AppStyles.FONT_FAMILY;
        }
    }
}
