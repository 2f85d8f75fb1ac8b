using System;
using CSharp.OperationResult;
using RestSharp;

namespace GarmeNix
{
    /// <summary>
    /// The server's web interface at a base address.
    /// </summary>
    public class CmdComClient
    {
        public CmdComClient(string baseUrl, int timeoutSeconds, string token)
        {
            PublicAccount = new PublicAccountCalls(new RestClient(baseUrl) { Timeout = timeoutSeconds * 1000 });
        }

        public PublicAccountCalls PublicAccount { get; }

        public class PublicAccountCalls
        {
            readonly RestClient client;

            public PublicAccountCalls(RestClient client) => this.client = client;

            /// <summary>
            /// True when the server answers at all.
            /// </summary>
            public bool TestApi() => client.Execute(new RestRequest(Method.GET)).ResponseStatus == ResponseStatus.Completed;
        }
    }

    /// <summary>
    /// One client of the dealing server per device and server address.
    /// </summary>
    public static class CmdClientManager
    {
        public static CmdClient GetOrCreate(string deviceId, string serverIp, int timeoutSeconds) => new CmdClient(serverIp);
    }

    public class CmdClient
    {
        public CmdClient(string serverIp) => ServerIp = serverIp;

        public string ServerIp { get; }

        /// <summary>
        /// The login goes through the dealing-server session, which is not part of this build yet.
        /// </summary>
        public OperationResult<string> Cmd_Login(string username, string password, string version, string deviceId) =>
            OperationResult<string>.Error(new NotSupportedException("The dealing-server session is not built yet."));
    }
}
