using Xamarin.Forms;

namespace GarmeNix
{
    public partial class Navigation
    {
        /// <summary>The app's main container, whose detail shows the current screen.</summary>
        public Page MainDetailPage => Application.Current?.MainPage;
    }
}
