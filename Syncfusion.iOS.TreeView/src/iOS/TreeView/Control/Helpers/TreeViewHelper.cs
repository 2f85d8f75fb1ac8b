using UIKit;
using ObjCRuntime;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Foundation;
using CoreGraphics;

namespace Syncfusion.iOS.TreeView.Control.Helpers
{
    /// <summary>
    /// Represents helper method to handle specific conditions
    /// </summary>
    [Preserve(AllMembers = true)]
    internal static class TreeViewHelper
    {
        #region UIView

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvalidateForceLayout(this UIView view)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddChildInView(this UIView element, UIView child, bool needtorefreshchild = false, int index = 0)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveChildrens(this UIView element, bool needToRefresh = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemVisibility(this UIView element, bool isVisible)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LayoutItem(this UIView element, double x, double y, double width, double height)
        {
        }

        #endregion

        /// <summary>
        /// Update the given view to the new position based on the avilable width.
        /// </summary>
        /// <param name="treeView">Source treeview</param>
        /// <param name="position">new offset need to be updated</param>
        /// <param name="disableAnimation">check view need to be animated</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateScrollPosition(this SolnoDor treeView, double position, bool disableAnimation)
        {
            // A zero duration applies both offsets at once, and the disableAnimation argument is
            // not consulted.
            UIView.Animate(0, () =>
            {
                // Both scroll views are moved to the same vertical offset so the inner list and
                // its parent stay aligned; the horizontal offset is always reset to 0.
                treeView.ScrollView.MyScrollView.ContentOffset = new CGPoint(0, position);
                treeView.ScrollView.ParentScroll.ContentOffset = new CGPoint(0, position);
            }, () =>
            {
            });
        }

        /// <summary>
        /// Update the expander icon based given
        /// </summary>
        /// <param name="treeView">Source treeview</param>
        /// <param name="itemInfoBase">Itembase object to update icon</param>
        /// <remarks>
        /// The icon will be set to the view based on its current IsExpanded values
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateExpanderView(this SolnoDor treeView, TreeViewItemInfoBase itemInfoBase)
        {
        }

        #region Enumerable

        /// <summary>
        /// Lazily filters by runtime type, so items that are null or of another type are skipped
        /// and nothing runs until the result is enumerated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEnumerable<T> GetItemsOfType<T>(this IEnumerable items)
        {

            foreach (var item in items)
            {
                // The type test comes before the cast so the cast below can never throw.
                if (item is T)
                {
                    yield return (T)item;
                }
            }
        }

        #endregion

    }
}
