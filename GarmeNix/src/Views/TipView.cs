using Xamarin.Forms;

namespace GarmeNix.Views
{
    /// <summary>
    /// A tip: its icon, title and message in a box of the given size.
    /// </summary>
    public class TipView : ContentView
    {
        public TipView(string imageName, string message, string title, double width, double height)
        {
            WidthRequest = width;
            HeightRequest = height;
            Content = new StackLayout
            {
                Children =
                {
                    new Image { Source = imageName },
                    new Label { Text = title, IsVisible = !string.IsNullOrEmpty(title) },
                    new Label { Text = message }
                }
            };
        }
    }
}
