namespace GarmeNix.Services
{
    /// <summary>
    /// Moves the app between its main screens.
    /// </summary>
    public partial class NavigationService
    {
        /// <summary>
        /// Opens the home screen with its tabs in place of the page shown.
        /// </summary>
        public static void PushToTabpage() => App.NavigateToHomePage(false);
    }
}
