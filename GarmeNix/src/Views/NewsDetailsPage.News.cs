using GarmeNix.Responses;

namespace GarmeNix.Views
{
    public partial class NewsDetailsPage
    {
        /// <summary>
        /// Shows the news item and asks the server for its details, which fill it when they come.
        /// </summary>
        void getNewsMessageRequest(News news)
        {
            BindingContext = news;
            news.NewsLoaded += NewsLoaded;
            news.LoadNewsDetails();
        }
    }
}
