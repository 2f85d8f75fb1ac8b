using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using Xamarin.Essentials;

namespace GarmeNix.Helper
{
    /// <summary>
    /// The device's connection state as last checked, and the way to the server's portal paths.
    /// </summary>
    public static class HelperConstants
    {
        public static bool IsConnected;

        public static bool NetworkAccess;

        public static RestConnect RestConnect { get; } = new RestConnect();
    }

    public static class UserPreference
    {
        /// <summary>
        /// True when the device reaches the internet.
        /// </summary>
        public static Task<bool> CheckConnectivity() => Task.FromResult(Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet);
    }

    /// <summary>
    /// Requests to the portal paths (Base/api/…) of the server the session logged in to.
    /// </summary>
    public class RestConnect
    {
        /// <summary>
        /// A request to the path; an authorised one carries the session's token, and a body goes as JSON.
        /// </summary>
        public PortalCall VFXPortalAPI(bool authorised, Method method, string path, object body)
        {
            var request = new RestRequest("Base/api/" + path, method);
            if (authorised)
                request.AddQueryParameter("token", Client.getInstance().cliFile.sessionData.commtoken);
            if (body != null)
                request.AddParameter("application/json", JsonConvert.SerializeObject(body), ParameterType.RequestBody);
            return new PortalCall(request);
        }
    }

    public class PortalCall
    {
        readonly IRestRequest request;

        public PortalCall(IRestRequest request) => this.request = request;

        public Task<IRestResponse> ExecuteAsync() => Client.ExecuteAsync(request);
    }
}
