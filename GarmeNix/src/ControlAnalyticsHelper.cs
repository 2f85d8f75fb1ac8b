using Microsoft.AppCenter.Analytics;

namespace GarmeNix
{
    /// <summary>Reports what the user did on a screen to the app's analytics.</summary>
    public static class ControlAnalyticsHelper
    {
        public static void TrackEvent(string name) => Analytics.TrackEvent(name);
    }
}
