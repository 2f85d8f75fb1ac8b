// Stands in for the vendor's data source (Syncfusion.DataSource.DataSource): a source's items, filtered into the items shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Syncfusion.DataSource
{
    public class DataSource
    {
        IEnumerable source;

        public IEnumerable Source
        {
            get => source;
            set
            {
                if (source is INotifyCollectionChanged old)
                    old.CollectionChanged -= SourceChanged;
                source = value;
                if (source is INotifyCollectionChanged changing)
                    changing.CollectionChanged += SourceChanged;
                DisplayItems = Filtered();
            }
        }

        public Predicate<object> Filter { get; set; }

        public IList<object> DisplayItems { get; private set; } = new List<object>();

        /// <summary>Raised when the shown items were worked out again.</summary>
        public event EventHandler Refreshed;

        /// <summary>Once filtered, a change of the source is filtered again.</summary>
        void SourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Filter != null)
                RefreshFilter();
            else
                DisplayItems = Filtered();
        }

        List<object> Filtered() => (source?.Cast<object>() ?? Enumerable.Empty<object>()).Where(item => Filter == null || Filter(item)).ToList();

        /// <summary>Shows the source's items that the filter keeps (all of them without a filter).</summary>
        public void RefreshFilter()
        {
            DisplayItems = Filtered();
            Refreshed?.Invoke(this, EventArgs.Empty);
        }
    }
}
