/*
 * Adds a ForEach extension that runs the given action once per item, in enumeration order; an
 * exception from the action ends the loop.
 */
namespace Syncfusion.TreeView.Engine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Xamarin.Forms.Internals;

    [Preserve(AllMembers = true)]
    internal static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }
    }
}
