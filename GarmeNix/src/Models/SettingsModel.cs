using GarmeNix.Interfaces;
using Xamarin.Forms;

namespace GarmeNix.Models
{
    public static class SettingsModel
    {
        /// <summary>
        /// Set by the disclaimer: the chart is hidden until its terms are accepted.
        /// </summary>
        public static bool HideChart { get; set; }

        /// <summary>
        /// The phone's services (mail), as its platform registers them.
        /// </summary>
        public static IDeviceService DeviceService => DependencyService.Get<IDeviceService>();

        /// <summary>
        /// The focused entries are marked by their placeholder colour; unfocused ones lose it.
        /// </summary>
        public static void AppEntryFocused(params Entry[] entries)
        {
            foreach (var entry in entries)
                entry.PlaceholderColor = entry.IsFocused ? Color.Accent : Color.Default;
        }

        public static void AppEntryUnfocused(params Entry[] entries)
        {
            foreach (var entry in entries)
                entry.PlaceholderColor = Color.Default;
        }
    }
}
