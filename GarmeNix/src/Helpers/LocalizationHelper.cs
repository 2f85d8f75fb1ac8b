using System.Resources;
using GarmeNix.MyResources;

namespace GarmeNix.Helpers
{
    /// <summary>
    /// The app's localized strings, looked up by key.
    /// </summary>
    public static class LocalizationHelper
    {
        public static ResourceManager MyResMgr => AppResources.ResourceManager;
    }
}
