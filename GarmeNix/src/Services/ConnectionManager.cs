namespace GarmeNix.Services
{
    public static partial class ConnectionManager
    {
        public static class LoginManager
        {
            /// <summary>
            /// True when the logged-in server keeps its clock in GMT.
            /// </summary>
            public static bool IsServerTimeGMT { get; set; }
        }
    }
}
