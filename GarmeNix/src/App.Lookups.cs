using GarmeNix.Helpers;

namespace GarmeNix
{
    public partial class App
    {
        /// <summary>The symbol groups the trade screens look a symbol up in.</summary>
        public static DMTRepository DMTRepository { get; } = new DMTRepository();

        /// <summary>The app's string under a key, or the key when it has none.</summary>
        public static string Translate(string key) => LocalizationHelper.MyResMgr.GetString(key) ?? key;
    }
}
