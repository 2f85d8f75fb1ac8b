using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix.HelperClasses
{
    /// <summary>
    /// A chip of the watch list's header: a list of instruments under its header, or, with
    /// Priority -1, an action such as "Customize".
    /// </summary>
    public class ListItem
    {
        public ListItem(string header, int priority = 0)
        {
            Header = header;
            Priority = priority;
        }

        public string Header { get; }
        public int Priority { get; }
        public IList<InstrumentInfo> Items { get; set; } = new List<InstrumentInfo>();
    }

    public static class ListExtensions
    {
        /// <summary>The index of the first item that matches, or -1.</summary>
        public static int FindIndex<T>(this IList<T> list, System.Predicate<T> match)
        {
            for (int i = 0; i < list.Count; i++)
                if (match(list[i]))
                    return i;
            return -1;
        }
    }
}
