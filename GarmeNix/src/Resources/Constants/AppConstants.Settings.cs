using Xamarin.Essentials;

namespace GarmeNix.Resources.Constants
{
    public static partial class AppConstants
    {
        /// <summary>The grouped quote list, as the settings screen saved it.</summary>
        public static bool GroupingEnabled => Preferences.Get(nameof(GroupingEnabled), false);

        public enum PageType
        {
            App
        }
    }
}
