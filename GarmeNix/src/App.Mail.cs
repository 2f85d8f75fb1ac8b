namespace GarmeNix
{
    public partial class App
    {
        /// <summary>
        /// The home screen's flyout page, while it is the main page.
        /// </summary>
        public static FlyoutPage1 MasterPage => Current.MainPage as FlyoutPage1;
    }
}
