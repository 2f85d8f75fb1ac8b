using Xamarin.Forms;

namespace GarmeNix.Views
{
    /// <summary>The page shown while the app connects: a busy sign and what it is doing.</summary>
    public class ConnectionLoader : ContentPage
    {
        public ConnectionLoader(string message)
        {
            Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Children = { new ActivityIndicator { IsRunning = true }, new Label { Text = message, HorizontalTextAlignment = TextAlignment.Center } } };
        }
    }
}
