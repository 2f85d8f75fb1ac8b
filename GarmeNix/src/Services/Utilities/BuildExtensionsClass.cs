using Xamarin.Forms;

namespace GarmeNix.Services.Utilities
{
    public static class BuildExtensionsClass
    {
        /// <summary>
        /// Tells the user that a new language shows once the app is started again.
        /// </summary>
        public static void PromptRestart() =>
            Application.Current?.MainPage?.DisplayAlert("", "Restart the app to apply the change.", "OK");
    }
}
