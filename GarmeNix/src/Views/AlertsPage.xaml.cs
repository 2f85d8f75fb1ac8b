/*
 * Alert page whose price entry is rewritten on every keystroke into a number-like string, with
 * each comma turned into a dot and letters dropped.
 */
using System.Linq;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class AlertsPage : ContentPage
    {
        public AlertsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A fresh handler is attached each time the page appears; setting priceEntry.Text
            // inside it raises TextChanged again, but the second pass returns the same string.
            priceEntry.TextChanged += delegate(object sender, TextChangedEventArgs args)
            {
                var originalText = args.NewTextValue;
                var Text = "";
                // A leading '.' or ',' is skipped; other characters are kept only if they are
                // digits or punctuation, e.g. ",12,5a" becomes "12.5".
                for (var x = 0; x < originalText.Count(); x++)
                    if (x == 0 && (originalText[0] == '.' || originalText[0] == ','))
                    {
                    }
                    else
                    {
                        // Commas are tested first because char.IsPunctuation is also true for ','.
                        if (originalText[x] == ',') Text = Text + ".";

                        else if (char.IsPunctuation(originalText[x]) || char.IsNumber(originalText[x]))
                            Text = Text + originalText[x];
                    }
                priceEntry.Text = Text;
            };
        }
    }
}
