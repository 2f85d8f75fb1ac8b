using System.Threading.Tasks;
using GarmeNix.Validators;
using Xamarin.Essentials;

namespace GarmeNix.UserPreferences
{
    /// <summary>
    /// The app's settings kept on the device; a setting never saved reads as empty.
    /// </summary>
    public static class UserPreferenceService
    {
        public static Task<string> GetSettingsAsync(string key) => Task.FromResult(Preferences.Get(key, Empty.StringValue));
    }
}
