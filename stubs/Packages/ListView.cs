// Stands in for the vendor's list view (Syncfusion.ListView.XForms.SfListView): a Forms ListView whose selection raises SelectionChanged and whose tap runs its TapCommand.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public IList<object> AddedItems { get; } = new List<object>();
        public IList<object> RemovedItems { get; } = new List<object>();
    }

    public partial class SfListView : Xamarin.Forms.ListView
    {
        object selected;

        bool showing;

        public SfListView()
        {
            DataSource = new Syncfusion.DataSource.DataSource();
            DataSource.Refreshed += (s, e) =>
            {
                showing = true;
                ItemsSource = DataSource.DisplayItems;
                showing = false;
            };
            ItemSelected += (s, e) =>
            {
                // A selection cleared (as the app clears it after handling one) is no user's choice: nothing is raised.
                if (e.SelectedItem == null)
                {
                    selected = null;
                    return;
                }
                var args = new ItemSelectionChangedEventArgs();
                if (selected != null)
                    args.RemovedItems.Add(selected);
                if (e.SelectedItem != null)
                    args.AddedItems.Add(e.SelectedItem);
                selected = e.SelectedItem;
                SelectionChanged?.Invoke(this, args);
            };
            ItemTapped += (s, e) => TapCommand?.Execute(new ItemTappedEventArgs(this, e.Item));
        }

        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(SfListView));

        /// <summary>Run with the tapped item when a row is tapped.</summary>
        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;

        /// <summary>The list's items and its filter; the list shows the items the filter keeps.</summary>
        public Syncfusion.DataSource.DataSource DataSource { get; }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ItemsSourceProperty.PropertyName && !showing)
                DataSource.Source = ItemsSource;
        }
    }
}

namespace Syncfusion.ListView.XForms
{
    public partial class ItemTappedEventArgs : EventArgs
    {
        public object ItemData { get; set; }
    }
}
