using GarmeNix.Connections;

namespace GarmeNix.ViewsModels
{
    public partial class NewsViewModel
    {
        private readonly NewsService _newsService = new NewsService();

        /// <summary>
        /// Whether the logged-in client is a demo client, who is shown a shorter span of news.
        /// </summary>
        private static bool IsDemo => App.TcpClient.LoginResponse?.DemoClient == "1";

        /// <summary>
        /// Loads the news as the screen's callback does.
        /// </summary>
        private void CallBackMethod() => OnCallBack();
    }
}
