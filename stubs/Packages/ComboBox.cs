// Stands in for the vendor's combo box (Syncfusion.XForms.ComboBox.SfComboBox): a Forms Picker that raises SelectionChanged.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    public class SfComboBox : Picker
    {
        public SfComboBox()
        {
            SelectedIndexChanged += (s, e) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Value = SelectedItem });
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }
}
