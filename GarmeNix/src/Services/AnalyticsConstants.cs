/*
 * Holds a string constant whose value repeats its own name.
 */
namespace GarmeNix.Services
{
    public static class AnalyticsConstants
    {
        public const string ChangeLangIOS = "ChangeLangIOS";
    }
}
