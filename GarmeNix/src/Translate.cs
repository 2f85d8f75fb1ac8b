using System.Runtime.CompilerServices;
using GarmeNix.Helpers;

namespace GarmeNix
{
    /// <summary>
    /// The app's translated texts by name: each looks itself up in the app's strings, and a text
    /// the strings lack shows its name.
    /// </summary>
    public static partial class Translate
    {
        static string Text([CallerMemberName] string name = null) => LocalizationHelper.MyResMgr.GetString(name) ?? name;

        public static string AgGridChartMessage => Text();
        public static string TermsAndPrivacyText => Text();
    }
}
