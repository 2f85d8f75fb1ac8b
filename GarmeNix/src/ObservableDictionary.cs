/*
 * A Dictionary that raises a PropertyChanged for Count and a CollectionChanged event after Add,
 * Remove and Clear, so bound views can refresh. These methods hide the base ones with new, so
 * calls made through a Dictionary or IDictionary reference skip the notifications.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Generic;

namespace GarmeNix
{
    public partial class ObservableDictionary<TKey, TValue> :
            Dictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A duplicate key makes base.Add throw before either event is raised.
        /// </summary>
        public new void Add(TKey key, TValue value)
        {
            base.Add(key, value);
            this.OnPropertyChanged(nameof(this.Count));
            this.OnCollectionChanged(NotifyCollectionChangedAction.Add, value);
        }

        public new void Remove(TKey key)
        {
            // The value is read first so the Remove event can carry it; a missing key throws here,
            // so nothing is removed and no event fires.
            var value = this[key];
            base.Remove(key);
            this.OnPropertyChanged(nameof(this.Count));
            this.OnCollectionChanged(NotifyCollectionChangedAction.Remove, value);
        }

        public new void Clear()
        {
            // Clear reports only the Count change and a collection change without any items.
            base.Clear();
            this.OnPropertyChanged(nameof(this.Count));
            this.OnCollectionChanged();
        }

        /// <summary>
        /// Protected and virtual, so a subclass can intercept every notification at these two
        /// points.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, e);
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            this.CollectionChanged?.Invoke(this, e);
        }

        private void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item)
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item));
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index)
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index));
        }
    }
}
