using GarmeNix.ViewModels;

namespace GarmeNix.DependencyServices
{
    /// <summary>Tells the screens how the session was logged in.</summary>
    public class LoginGlobalHelper
    {
        /// <summary>
        /// Null until the session has logged in; a login always comes from the login page, and a
        /// screen that asks has already loaded.
        /// </summary>
        public ContentViewModel LoginInfo() =>
            App.TcpClient.LoginResponse == null ? null : new ContentViewModel { IsFromLandingPage = false, IsOnLoad = false };
    }
}
