using System;

namespace GarmeNix.Views.Pages.Fragment_Pages.Home_Pages
{
    /// <summary>
    /// The home page that the flyout's detail opens on; the menu changes which page that is.
    /// </summary>
    public class Fragment_HomePage : Xamarin.Forms.ContentPage
    {
        public static Type HomepageToNavigateTo { get; set; } = typeof(Fragment_HomePage);
    }
}
