namespace GarmeNix.Pages
{
    public static class BaseView
    {
        /// <summary>
        /// Ends the waiting state: the loading dialog is hidden.
        /// </summary>
        public static void RelaseWaiting()
        {
            App.HideWaiting();
            App.waitinghide = true;
        }
    }
}
