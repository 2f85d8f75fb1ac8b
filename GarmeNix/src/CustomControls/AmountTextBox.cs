using System;
using Syncfusion.SfNumericTextBox.XForms;

namespace GarmeNix.CustomControls
{
    /// <summary>A numeric box for an amount: its hint shows while it is empty, and its value is valid above zero.</summary>
    public class AmountTextBox : SfNumericTextBox
    {
        public string AmountHint { get => Placeholder; set => Placeholder = value; }

        public bool IsValueValid => Value != null && Convert.ToDecimal(Value) > 0;
    }
}
