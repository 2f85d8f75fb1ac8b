using Xamarin.Forms;

namespace GarmeNix.Services
{
    public static class MessagingCenterHelper
    {
        public const string UpdateLanguageMessage = "UpdateLanguage";

        /// <summary>Tells the screens that the language changed.</summary>
        public static void UpdateLanguage() => MessagingCenter.Send(Application.Current, UpdateLanguageMessage);
    }
}
