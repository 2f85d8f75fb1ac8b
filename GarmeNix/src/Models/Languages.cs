/*
 * Holds app-wide static settings state and two actions: mapping a Mode value onto the app's theme,
 * and asking for a restart after the first settings fill. FillLanguage keeps a one-shot FirstTime
 * flag, so its behaviour depends on how many times it has already run in this process.
 */
using System;
using System.Resources;
using Xamarin.Forms;
using GarmeNix.Helpers;

namespace GarmeNix.Models
{
    public static class Languages
    {
        public static string Lang = null;
        static bool FirstTime = true;

        public static bool AlreadyChanged = false;

        public static void SetAppMode( Mode mode) // "dark" or "ligh"
        {

            OSAppTheme appmode = OSAppTheme.Dark;

            // Anything other than Mode.Dark, including Ligh or a cast out-of-range value, selects
            // the light theme, so the Dark default above is always overwritten.
            if (mode == Mode.Dark)         
                appmode = OSAppTheme.Dark;
            else
                appmode = OSAppTheme.Light;

            App.Current.UserAppTheme = appmode;
        }

        [Obsolete]
        public static void FillLanguage(string language, bool langChanged,         bool themeChanged      )
        {
            // The first call only clears the flag, and every later call goes to PromptRestart; the
            // arguments do not change which path is taken.
            if(FirstTime)
            {
                FirstTime = false;
            }
            else
            {
                Services.Utilities.BuildExtensionsClass.PromptRestart();
            }
            
        }

        public enum Mode
        {
            Dark = 0,
            Ligh = 1,
        }
    }
}
