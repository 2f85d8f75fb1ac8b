namespace GarmeNix
{
    /// <summary>A login's server (its index in the server list) and credentials.</summary>
    public class LoginConfig
    {
        public int Index { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
