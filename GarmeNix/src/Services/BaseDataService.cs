using Xamarin.Essentials;

namespace GarmeNix.Services
{
    public class BaseDataService
    {
        /// <summary>Keeps the chosen locale in the phone's preferences.</summary>
        public void SaveLang(string locale) => Preferences.Set("Lang", locale);
    }
}
