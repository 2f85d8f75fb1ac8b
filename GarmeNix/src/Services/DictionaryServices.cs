using System.Collections.Generic;
using System.Linq;
using GarmeNix.Resources.Constants;

namespace GarmeNix.Services
{
    /// <summary>
    /// The translated texts of a screen, by name, in the current language.
    /// </summary>
    public class DictionaryServices
    {
        static readonly Dictionary<string, Dictionary<string, string>> local = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>Reloads the menu's texts from the app's strings in the current language.</summary>
        public void UpdateServerDictionary()
        {
            var menu = new FlyoutPage1FlyoutViewModel().MenuItems.Select(item => item.Name).Distinct();
            local[EnumDictionaryType.menu.ToString()] = menu.ToDictionary(name => name, name => Helpers.LocalizationHelper.MyResMgr.GetString(name.Replace(" ", "")) ?? name);
        }

        public Dictionary<string, string> SelectDictionariesFromLocalDB(string type, AppConstants.PageType page) =>
            local.TryGetValue(type, out var texts) ? texts : new Dictionary<string, string>();
    }
}
