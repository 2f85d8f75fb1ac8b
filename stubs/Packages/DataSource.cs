// Stands in for the vendor's data source grouping (Syncfusion.DataSource.Extensions): a group's key, items and parent group.
using System.Collections;

namespace Syncfusion.DataSource.Extensions
{
    public class GroupResult
    {
        public object Key { get; set; }
        public IEnumerable Items { get; set; }
        public GroupResult ParentGroup { get; set; }
    }
}
