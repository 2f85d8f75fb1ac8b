using Syncfusion.DataSource.Extensions;

namespace GarmeNix.Helper
{
    partial class CustomGroupComparer
    {
        /// <summary>
        /// Orders groups by their key's text, without regard to case; a group without a key comes first.
        /// </summary>
        public int Compare(GroupResult x, GroupResult y) =>
            string.Compare(x?.Key?.ToString(), y?.Key?.ToString(), System.StringComparison.OrdinalIgnoreCase);
    }
}
