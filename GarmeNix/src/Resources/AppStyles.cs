namespace GarmeNix.Resources
{
    /// <summary>
    /// The app's standard text settings for controls built in code.
    /// </summary>
    public static class AppStyles
    {
        public const double NORMAL_FONT_SIZE = 14;
        public const string FONT_FAMILY = "PrimaryFont";
    }
}
