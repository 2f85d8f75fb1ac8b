namespace GarmeNix
{
    public static class Constants
    {
        /// <summary>
        /// Set when the login page must rebuild its form on the next appearance.
        /// </summary>
        public static bool reloadPage;

        public const string LoginWebAPIProtocol = "http";

        public const string WebAPIPath = "/api";

        /// <summary>
        /// The IsDeleted value of a saved user that was removed from the list.
        /// </summary>
        public const int RecordDeleted = 1;
    }
}
