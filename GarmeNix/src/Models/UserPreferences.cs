/*
 * Stores the theme under the "Theme" preference, saving every non-Light mode as "Dark", and keeps
 * the language only in memory.
 */
using Xamarin.Essentials;

namespace GarmeNix.Models
{
	public static class UserPreferences
	{
		public static string Lang;
		
		public static void SetAppMode(AppTheme mode)
		{
			string themeString = mode == AppTheme.Light ? "Light" : "Dark";
			
			Preferences.Set("Theme", themeString);
			
		}
		
		public static void FillLanguage(string language)
		{
			Lang = language;
		}
	}
}
