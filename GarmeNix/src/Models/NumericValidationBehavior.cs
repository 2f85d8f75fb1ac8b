/*
 * Behavior for an Entry that undoes any edit whose text does not parse as a double. Empty text is
 * allowed.
 */
using Xamarin.Forms;

namespace GarmeNix.Models
{
    public class NumericValidationBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        /// <summary>
        /// Typing "12a" after "12" puts "12" back. The reset raises TextChanged again with
        /// parseable text, so it settles. A lone "-" fails to parse and is reverted.
        /// </summary>
        private static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // Keep only numeric characters
            if (!string.IsNullOrEmpty(args.NewTextValue) &&
                !double.TryParse(args.NewTextValue, out double _))
            {
                ((Entry)sender).Text = args.OldTextValue;
            }
        }
    }
}
