namespace GarmeNix
{
    public static partial class Constants
    {
        /// <summary>
        /// Set when the login page must rebuild its form on the next appearance.
        /// </summary>
        public static bool reloadPage;

        public const string LoginWebAPIProtocol = "http";

        /// <summary>
        /// The web API's port and path on the chosen server's address.
        /// </summary>
        public static string WebAPIPath = ":55556/api";

        /// <summary>
        /// The IsDeleted value of a saved user that was removed from the list.
        /// </summary>
        public const int RecordDeleted = 1;
    }
}
