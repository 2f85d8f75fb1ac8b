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
        public static CmdClient GetOrCreate(string deviceId, string serverIp, int timeoutSeconds) => new CmdClient(serverIp, timeoutSeconds);
    }

    public class CmdClient
    {
        readonly int timeoutSeconds;

        public CmdClient(string serverIp, int timeoutSeconds)
        {
            ServerIp = serverIp;
            this.timeoutSeconds = timeoutSeconds;
        }

        public string ServerIp { get; }

        /// <summary>
        /// Logs in over the app's session (App.TcpClient) and waits for the server's reply: "OK"
        /// when it lets the user in, else its refusal.
        /// </summary>
        public OperationResult<string> Cmd_Login(string username, string password, string version, string deviceId)
        {
            var reply = App.TcpClient.Login(username, password);
            if (!reply.Wait(TimeSpan.FromSeconds(timeoutSeconds)) || reply.Result == null)
                return OperationResult<string>.Error(new TimeoutException("The dealing server at " + ServerIp + " did not answer."));
            if (reply.Result.ResultCode < 0)
                return OperationResult<string>.Create(reply.Result.ErrorCode);
            App.TcpClient.LoggedIn(reply.Result);
            return OperationResult<string>.Create("OK");
        }
    }
}
