/*
 * Raises a Reset change, which tells listeners the whole dictionary may have changed.
 */
using System.Collections.Specialized;

namespace GarmeNix
{
    public partial class ObservableDictionary<TKey, TValue>
    {
        private void OnCollectionChanged()
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
