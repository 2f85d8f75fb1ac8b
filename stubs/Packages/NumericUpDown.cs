// Stands in for the vendor's numeric up-down box (Syncfusion.SfNumericUpDown.XForms.SfNumericUpDown): a Forms Entry taking numbers.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfNumericUpDown.XForms
{
    public class ValueEventArgs : EventArgs
    {
        public ValueEventArgs(object value) { Value = value; }

        public object Value { get; }
    }

    public class FocusEventArgs : Xamarin.Forms.FocusEventArgs
    {
        public FocusEventArgs(VisualElement element, bool isFocused) : base(element, isFocused) { }
    }

    /// <summary>An Entry whose text is a number: Value follows the typed text (kept between the bounds),
    /// the text follows Value, and ValueChanged, Focused and Unfocused carry the box's own event arguments.</summary>
    public abstract class NumericEntry<TValueArgs, TFocusArgs> : Entry
        where TValueArgs : ValueEventArgs where TFocusArgs : FocusEventArgs
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object),
            typeof(NumericEntry<TValueArgs, TFocusArgs>), null, BindingMode.TwoWay,
            coerceValue: (b, v) => ((NumericEntry<TValueArgs, TFocusArgs>)b).Clamp(v),
            propertyChanged: (b, o, n) => ((NumericEntry<TValueArgs, TFocusArgs>)b).OnValueChanged(n));

        protected NumericEntry()
        {
            Keyboard = Keyboard.Numeric;
            base.Focused += (s, e) => Focused?.Invoke(this, NewFocusArgs(true));
            base.Unfocused += (s, e) => Unfocused?.Invoke(this, NewFocusArgs(false));
            // The text sets Value on every keystroke that parses, while the vendor's boxes by
            // default commit the value only when they lose focus; text that doesn't parse leaves
            // Value as it was.
            TextChanged += (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                    Value = null;
                else if (double.TryParse(e.NewTextValue, NumberStyles.Float, CultureInfo.CurrentCulture, out var typed))
                {
                    if (!Equals(ToDouble(Value), typed))
                        Value = typed;
                    if (!Equals(ToDouble(Value), typed))
                        Text = ToDouble(Value)?.ToString(CultureInfo.CurrentCulture);
                }
            };
        }

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// This is kept but never read, so the keyboard shows on focus whatever it holds; the
        /// vendor's box keeps the keyboard hidden when it is false.
        /// </summary>
        public bool IsSoftInputShowEnabled { get; set; } = true;

        public new event EventHandler<TFocusArgs> Focused;
        public new event EventHandler<TFocusArgs> Unfocused;
        public event EventHandler<TValueArgs> ValueChanged;

        protected abstract double Lowest { get; }
        protected abstract double Highest { get; }
        protected abstract TValueArgs NewValueArgs(object value);
        protected abstract TFocusArgs NewFocusArgs(bool isFocused);

        /// <summary>Puts the value back between the bounds when they change.</summary>
        protected void Reclamp()
        {
            if (Value != null) Value = Clamp(Value);
        }

        object Clamp(object value)
        {
            var number = ToDouble(value);
            if (number == null) return value;
            return number < Lowest ? Lowest : number > Highest ? Highest : value;
        }

        void OnValueChanged(object value)
        {
            var number = ToDouble(value);
            if (number == null ? !string.IsNullOrEmpty(Text) : !Equals(ToDouble(Text), number))
                Text = number?.ToString(CultureInfo.CurrentCulture);
            ValueChanged?.Invoke(this, NewValueArgs(value));
        }

        static double? ToDouble(object value)
        {
            if (value is string text)
                return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var parsed) ? parsed : (double?)null;
            return value == null ? (double?)null : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// There are no spin buttons here; the vendor's box also steps Value with up and down buttons.
    /// </summary>
    public class SfNumericUpDown : NumericEntry<ValueEventArgs, FocusEventArgs>
    {
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double),
            typeof(SfNumericUpDown), double.MinValue, propertyChanged: (b, o, n) => ((SfNumericUpDown)b).Reclamp());
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double),
            typeof(SfNumericUpDown), double.MaxValue, propertyChanged: (b, o, n) => ((SfNumericUpDown)b).Reclamp());

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        protected override double Lowest => Minimum;
        protected override double Highest => Maximum;
        protected override ValueEventArgs NewValueArgs(object value) => new ValueEventArgs(value);
        protected override FocusEventArgs NewFocusArgs(bool isFocused) => new FocusEventArgs(this, isFocused);
    }
}
