using System.Globalization;
using GarmeNix.Services;

namespace GarmeNix.Views
{
    /// <summary>
    /// The language the screens change to, and applying it.
    /// </summary>
    public static class Utilities
    {
        public static string CultureChanger { get; set; }

        /// <summary>Makes the chosen language the app's and tells the screens.</summary>
        public static void ApplyCulture()
        {
            LocalizationResourceManager.Instance.SetCurrentCultureInfo(new CultureInfo(CultureChanger));
            MessagingCenterHelper.UpdateLanguage();
        }
    }
}
