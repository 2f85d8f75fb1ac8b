namespace GarmeNix
{
    public static partial class Settings
    {
        /// <summary>The chosen server and login, kept in the app's settings table.</summary>
        public static ConfigSettings settings { get; } = new ConfigSettings();
    }
}
