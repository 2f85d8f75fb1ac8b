namespace GarmeNix.ViewModels
{
    public static partial class VertexPortalViewModel
    {
        /// <summary>The logged-in client's e-mail address, as the login gave it.</summary>
        public static string EmailAddressModel => App.TcpClient.LoginResponse?.ClientTree?.EmailAddress;
    }
}
