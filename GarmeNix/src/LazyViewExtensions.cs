using Xamarin.CommunityToolkit.UI.Views;

namespace GarmeNix
{
    public static class LazyViewExtensions
    {
        /// <summary>Creates the lazy view's content unless it has been created already.</summary>
        public static void ObtainView(this BaseLazyView view)
        {
            if (!view.IsLoaded)
                _ = view.LoadViewAsync();
        }
    }
}
