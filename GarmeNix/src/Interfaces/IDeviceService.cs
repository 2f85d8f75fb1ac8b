namespace GarmeNix.Interfaces
{
    /// <summary>
    /// The phone's own services the app calls through DependencyService.
    /// </summary>
    public interface IDeviceService
    {
        /// <summary>
        /// Opens the phone's mail composer with a new mail to the address.
        /// </summary>
        void ShowMail(string subject, string to, string body);
    }
}
