/*
 * Draws a UILabel's text shifted down by a quarter of the font's line height, without changing the
 * label's frame.
 */
using CoreGraphics;
using Foundation;
using UIKit;
using ObjCRuntime;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Runtime.CompilerServices;

namespace Syncfusion.iOS.TreeView
{
    [Foundation.Preserve(AllMembers = true)]
    class ContentLabel : UILabel
    {
        #region Drawing

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DrawText(CGRect rect)
        {
            CGRect frame = rect;
            // For example, a line height of 20 moves the drawing rect down by 5. The rect's height
            // is not reduced.
            frame.Y = frame.Y + (float)this.Font.LineHeight / 4;
            base.DrawText(frame);
        }
        #endregion

    }
}
