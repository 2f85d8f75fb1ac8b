namespace GarmeNix.Common
{
    /// <summary>The app's strings, as the screens that import GarmeNix.Common name them.</summary>
    public class LangResources : GarmeNix.Resources.LangResources
    {
    }
}
