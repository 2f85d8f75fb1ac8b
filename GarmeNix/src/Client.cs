using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GarmeNix.Responses;
using RestSharp;

namespace GarmeNix
{
    /// <summary>
    /// The app's client of the dealing server's web paths: the files it keeps for the screens and
    /// the requests it sends to the server the session logged in to.
    /// </summary>
    public partial class Client
    {
        static readonly Client instance = new Client();

        public static Client getInstance() => instance;

        public ClientFile cliFile { get; } = new ClientFile();

        /// <summary>
        /// Sends the request to the web port of the server the session logged in to.
        /// </summary>
        public static IRestResponse<T> Execute<T>(IRestRequest request) where T : new() => Web().Execute<T>(request);

        public static Task<IRestResponse> ExecuteAsync(IRestRequest request) => Web().ExecuteAsync(request);

        static RestClient Web() => new RestClient(Constants.LoginWebAPIProtocol + "://" + App.TcpClient.Address + Constants.WebAPIPath.Split('/')[0]);
    }

    public partial class ClientFile
    {
        public AlertsFile AlertsFile { get; } = new AlertsFile();

        public PortfolioData portfolioData { get; } = new PortfolioData();

        public SessionData sessionData { get; } = new SessionData();
    }

    public class AlertsFile
    {
        public ObservableCollection<Alert> Alerts { get; } = new ObservableCollection<Alert>();
    }

    public class PortfolioData
    {
        public List<MWSymbol> symbols { get; } = new List<MWSymbol>();
    }

    /// <summary>
    /// The web paths take the session's id, which the login reply gives, as their token.
    /// </summary>
    public class SessionData
    {
        public string commtoken => App.TcpClient.LoginResponse?.Sessionid;

        public string loginToken => commtoken;
    }
}
