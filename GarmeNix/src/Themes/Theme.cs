namespace GarmeNix.Themes
{
    /// <summary>
    /// The app themes the dark mode page offers; Default follows the device's setting.
    /// </summary>
    public enum Theme
    {
        Default,
        Light,
        Dark
    }
}
