namespace GarmeNix
{
    /// <summary>The server list's chosen index and the login's, written to the app's settings table.</summary>
    public class ConfigSettings
    {
        public int ConfigNames { get; set; }
        int loginData;

        public void SetLoginData(int index) => loginData = index;

        public void WriteConfig()
        {
            DatabaseConfiguration.Database.SaveSettings(new SqliteDB.Settings { Name = nameof(ConfigNames), Value = ConfigNames.ToString() });
            DatabaseConfiguration.Database.SaveSettings(new SqliteDB.Settings { Name = "LoginData", Value = loginData.ToString() });
        }
    }
}
