/*
 * Declares UpdateTemplateLayout, which takes a renderer object with a width and a height; its body
 * is empty, so calling it changes nothing.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Syncfusion.TreeView.Mapping
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]

    static class CodeSharingHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateTemplateLayout(Object elementRenderer, double width, double height)
        {
        }
    }
}
