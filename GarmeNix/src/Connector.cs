using GarmeNix.MyResources;

namespace GarmeNix
{
    /// <summary>The app's strings: a key's text from the app's resources, else the key itself.</summary>
    public class Connector
    {
        public string Localize(string resource, string key) => AppResources.ResourceManager.GetString(key) ?? key;
    }
}
