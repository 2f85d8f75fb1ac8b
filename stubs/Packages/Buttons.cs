// Stands in for the vendor's buttons (Syncfusion.XForms.Buttons): SfButton a Forms Button; the segmented control a StackLayout of buttons, one a segment.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    /// <summary>
    /// Adds nothing to the Forms Button, unlike the vendor's SfButton, which has its own look
    /// properties such as corner radius and border settings.
    /// </summary>
    public class SfButton : Button
    {
    }

    public class SfSegmentItem : INotifyPropertyChanged
    {
        string text;
        bool isSelected;

        public string Text { get => text; set { text = value; Changed(nameof(Text)); } }
        public bool IsSelected { get => isSelected; set { isSelected = value; Changed(nameof(IsSelected)); } }

        public event PropertyChangedEventHandler PropertyChanged;

        void Changed(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(int index) => Index = index;

        public int Index { get; }
    }

    /// <summary>Shows each of its Items as a button; pressing one selects it and raises SelectionChanged.</summary>
    public class SfSegmentedControl : StackLayout
    {
        int selectedIndex = -1;

        public SfSegmentedControl()
        {
            Orientation = StackOrientation.Horizontal;
            Items.CollectionChanged += (s, e) => Rebuild();
        }

        public ObservableCollection<SfSegmentItem> Items { get; } = new ObservableCollection<SfSegmentItem>();

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
                for (int i = 0; i < Items.Count; i++)
                    Items[i].IsSelected = i == value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(value));
            }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        void Rebuild()
        {
            Children.Clear();
            foreach (var item in Items)
            {
                var button = new Button { BindingContext = item };
                button.SetBinding(Button.TextProperty, nameof(SfSegmentItem.Text));
                button.Clicked += (s, e) => SelectedIndex = Items.IndexOf(item);
                Children.Add(button);
            }
        }
    }
}
