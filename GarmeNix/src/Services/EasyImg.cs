namespace GarmeNix.Services
{
    /// <summary>
    /// The locale the app's images are chosen for.
    /// </summary>
    public static class EasyImg
    {
        public static string CurrentLanguage { get; set; }
    }
}
