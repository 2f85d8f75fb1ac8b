/*
 * Reads and sets the app's culture and text direction, and lets the user pick one of
 * CrossMultilingual's offered languages from a sheet listing each by its own native name.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarmeNix.Services
{
    /// <summary>
    /// The app's current culture and text direction.
    /// </summary>
    public class LocalizationResourceManager
    {
        public static LocalizationResourceManager Instance { get; } = new LocalizationResourceManager();

        public CultureInfo CurrentCultureInfo => CultureInfo.CurrentUICulture;

        public void SetCurrentCultureInfo(CultureInfo culture)
        {
            // Both cultures are set so that formatting, which reads CurrentCulture, and
            // CurrentCultureInfo, which reads CurrentUICulture, agree.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
        }

        public void SetCurrentDirection(FlowDirection direction)
        {
            // Before any main page exists there is nothing to turn, so the call does nothing.
            if (Application.Current?.MainPage != null)
                Application.Current.MainPage.FlowDirection = direction;
        }

        /// <summary>
        /// Asks for one of the offered languages; gives its two-letter code, or null when none is chosen.
        /// </summary>
        public async Task<string> ShowLanguage()
        {
            var codes = CrossMultilingual.Current.Codes;
            var names = codes.Select(c => new CultureInfo(c).NativeName).ToArray();
            string name = await Application.Current.MainPage.DisplayActionSheet(Translate.Language, Translate.Cancel, null, names);
            // The chosen name is mapped back to its code by position, so the second name shown
            // gives the second code.
            int i = System.Array.IndexOf(names, name);
            // Cancel or a dismissed sheet gives a name not in the list, so IndexOf returns -1 and
            // the result is null.
            return i < 0 ? null : codes[i];
        }
    }

    public static class CultureInfoExtensions
    {
        public static bool IsRightToLeft(this CultureInfo culture) => culture.TextInfo.IsRightToLeft;
    }
}
