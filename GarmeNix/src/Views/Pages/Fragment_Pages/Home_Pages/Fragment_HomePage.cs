using System;

namespace GarmeNix.Views.Pages.Fragment_Pages.Home_Pages
{
    /// <summary>
    /// The home page (MainPage's tabs) as the flyout's detail opens it; the menu changes which page
    /// the detail opens on.
    /// </summary>
    public class Fragment_HomePage : MainPage
    {
        public static Type HomepageToNavigateTo { get; set; } = typeof(Fragment_HomePage);
    }
}
