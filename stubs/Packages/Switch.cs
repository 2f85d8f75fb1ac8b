// Stands in for the vendor's switch (Syncfusion.XForms.Buttons.SfSwitch): a Forms Switch whose IsOn follows its toggle.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SwitchStateChangedEventArgs : EventArgs
    {
        public SwitchStateChangedEventArgs(bool? newValue) => NewValue = newValue;

        public bool? NewValue { get; }
    }

    public class SfSwitch : Switch
    {
        public static readonly BindableProperty IsOnProperty = BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) =>
            {
                var s = (SfSwitch)b;
                // A null IsOn shows as off here, whereas the vendor's switch can show an
                // indeterminate middle state.
                s.IsToggled = (bool?)n == true;
                s.StateChanged?.Invoke(s, new SwitchStateChangedEventArgs((bool?)n));
            });

        public SfSwitch() => Toggled += (s, e) => IsOn = e.Value;

        public bool? IsOn { get => (bool?)GetValue(IsOnProperty); set => SetValue(IsOnProperty, value); }

        public event EventHandler<SwitchStateChangedEventArgs> StateChanged;
    }
}
