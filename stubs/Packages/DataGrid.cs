// Stands in for the vendor's data grid (SfDataGrid): a Forms ListView whose View keeps the bound rows as records, filtered by a predicate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Data
{
    public class RecordEntry
    {
        public RecordEntry(object data) { Data = data; }

        public object Data { get; }
    }
}

namespace Syncfusion.SfDataGrid.XForms
{
    public class SfDataGrid : Xamarin.Forms.ListView
    {
        IEnumerable source;

        public SfDataGrid() { View = new GridView(this); }

        public GridView View { get; }

        /// <summary>The bound rows; the list shows those the view's filter passes.</summary>
        public new IEnumerable ItemsSource
        {
            get => source;
            set { source = value; View.Refresh(); }
        }

        public class GridView
        {
            readonly SfDataGrid grid;

            internal GridView(SfDataGrid grid) { this.grid = grid; }

            public Predicate<object> Filter { get; set; }

            public IList<Syncfusion.Data.RecordEntry> Records { get; private set; } = new List<Syncfusion.Data.RecordEntry>();

            /// <summary>Rebuilds the records from the bound rows, in their order, through the filter.</summary>
            public void Refresh()
            {
                var rows = grid.source?.Cast<object>().Where(row => Filter == null || Filter(row)).ToList() ?? new List<object>();
                Records = rows.Select(row => new Syncfusion.Data.RecordEntry(row)).ToList();
                ((Xamarin.Forms.ListView)grid).ItemsSource = rows;
            }

            public void RefreshFilter() => Refresh();

            /// <summary>The grid keeps no sort, so the rows stand in their bound order again.</summary>
            public void ClearSorting() => Refresh();
        }
    }
}
