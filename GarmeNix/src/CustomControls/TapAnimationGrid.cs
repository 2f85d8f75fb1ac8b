/*
 * Grid that runs a bindable command when tapped. The constructor attaches one tap gesture
 * recognizer, and its handler reads Command and CommandParameter at tap time. The property
 * wrappers are write-only, and Tapped's change callback is empty.
 */
using SQLite;
using System.Windows.Input;
using Xamarin.Forms;

namespace GarmeNix.CustomControls
{
    [Preserve(AllMembers = true)]
    public class TapAnimationGrid : Grid
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapAnimationGrid));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapAnimationGrid));

        public static readonly BindableProperty TappedProperty =
            BindableProperty.Create(nameof(Tapped), typeof(bool), typeof(TapAnimationGrid), false,
                propertyChanged: OnTapped);

        public TapAnimationGrid()
        {
            this.Initialize();
        }

        public ICommand Command
        {
            set { SetValue(TapAnimationGrid.CommandProperty, value); }
        }

        public object CommandParameter
        {
            set { SetValue(TapAnimationGrid.CommandParameterProperty, value); }
        }

        public bool Tapped
        {
            set { SetValue(TapAnimationGrid.TappedProperty, value); }
        }

        private static void OnTapped(BindableObject bindable, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Values are fetched inside the handler rather than captured here. Bindings set after
        /// construction, which is the usual case for XAML, are therefore seen on the next tap.
        /// </summary>
        private void Initialize()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, e) =>
            {
                var command = (ICommand)GetValue(TapAnimationGrid.CommandProperty);
                var commandParameter = GetValue(TapAnimationGrid.CommandParameterProperty);
                // A null command makes the tap do nothing. CanExecute gets the same parameter that
                // Execute would, so a command that refuses it is skipped.
                if (command != null && command.CanExecute(commandParameter))
                    command.Execute(commandParameter);
            };
            this.GestureRecognizers.Add(tapGestureRecognizer);
        }
    }
}
