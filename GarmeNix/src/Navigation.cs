using System.ComponentModel;
using GarmeNix.Helpers;

namespace GarmeNix
{
    /// <summary>
    /// The app's place in its screens and the language their texts are in.
    /// </summary>
    public partial class Navigation
    {
        public static Navigation Instance { get; } = new Navigation();

        public LanguageTexts Language { get; } = new LanguageTexts();
    }

    /// <summary>
    /// The app's texts by name, in the current language; PropertyChanged tells when it changes.
    /// </summary>
    public class LanguageTexts : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string this[string name] => LocalizationHelper.MyResMgr.GetString(name) ?? name;
    }
}
