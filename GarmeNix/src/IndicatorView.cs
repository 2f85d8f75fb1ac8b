using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// A view that marks work in progress: shown, with its activity indicator running, while it is
    /// active. Content set on it takes the indicator's place.
    /// </summary>
    public class IndicatorView : ContentView
    {
        readonly ActivityIndicator spinner = new ActivityIndicator();

        public IndicatorView()
        {
            Content = spinner;
        }

        public bool IsActive
        {
            get => spinner.IsRunning;
            set => spinner.IsRunning = value;
        }

        public Task Show()
        {
            IsActive = true;
            IsVisible = true;
            return Task.CompletedTask;
        }

        public void Hide()
        {
            IsActive = false;
            IsVisible = false;
        }
    }
}
