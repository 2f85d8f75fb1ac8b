using GarmeNix.Responses;
using GarmeNix.Services;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// What the app's portal pages share.
    /// </summary>
    public static partial class VertexPortalViewModel
    {
        public static PortalSettings SettingsModel { get; } = new PortalSettings();
    }

    /// <summary>
    /// The portal's settings: the company of the server the session talks to.
    /// </summary>
    public class PortalSettings
    {
        public Server CompanyInfo => new ServerService().GetListOfServers().Find(server => server.IP == App.TcpClient.Address);
    }
}
