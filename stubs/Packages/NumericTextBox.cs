// Stands in for the vendor's numeric text box (Syncfusion.SfNumericTextBox.XForms.SfNumericTextBox): a Forms Entry taking numbers.
using Xamarin.Forms;
using Syncfusion.SfNumericUpDown.XForms;

namespace Syncfusion.SfNumericTextBox.XForms
{
    public class ValueEventArgs : SfNumericUpDown.XForms.ValueEventArgs
    {
        public ValueEventArgs(object value) : base(value) { }
    }

    public class FocusEventArgs : SfNumericUpDown.XForms.FocusEventArgs
    {
        public FocusEventArgs(VisualElement element, bool isFocused) : base(element, isFocused) { }
    }

    /// <summary>
    /// The vendor's box formats its shown text by its FormatString; here the text is the value's
    /// plain current-culture number, and there is no FormatString.
    /// </summary>
    public class SfNumericTextBox : NumericEntry<ValueEventArgs, FocusEventArgs>
    {
        public static readonly BindableProperty MinimumValueProperty = BindableProperty.Create(nameof(MinimumValue), typeof(double),
            typeof(SfNumericTextBox), double.MinValue, propertyChanged: (b, o, n) => ((SfNumericTextBox)b).Reclamp());
        public static readonly BindableProperty MaximumValueProperty = BindableProperty.Create(nameof(MaximumValue), typeof(double),
            typeof(SfNumericTextBox), double.MaxValue, propertyChanged: (b, o, n) => ((SfNumericTextBox)b).Reclamp());

        public double MinimumValue
        {
            get => (double)GetValue(MinimumValueProperty);
            set => SetValue(MinimumValueProperty, value);
        }

        public double MaximumValue
        {
            get => (double)GetValue(MaximumValueProperty);
            set => SetValue(MaximumValueProperty, value);
        }

        protected override double Lowest => MinimumValue;
        protected override double Highest => MaximumValue;
        protected override ValueEventArgs NewValueArgs(object value) => new ValueEventArgs(value);
        protected override FocusEventArgs NewFocusArgs(bool isFocused) => new FocusEventArgs(this, isFocused);
    }
}
