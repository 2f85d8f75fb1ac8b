/*
 * Fixed English texts the app shows when the server fails to answer or the device has no internet
 * connection.
 */
namespace GarmeNix
{
    public static partial class Constants
    {
        public const string Server_Response = "Server Response";
        public const string ServceCommunicationFail = "The server could not be reached. Please try again.";
        public const string No_Connection = "No Connection";
        public const string No_internet = "Please check your internet connection.";
    }
}
