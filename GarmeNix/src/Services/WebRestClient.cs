using System.Threading.Tasks;
using RestSharp;

namespace GarmeNix.Services
{
    /// <summary>The calls the quote screens make on the server's web interface.</summary>
    public static class WebRestClient
    {
        /// <summary>Checks out the user's cart on the server the session is connected to.</summary>
        public static Task<IRestResponse> CheckoutCart(string cartId)
        {
            var client = new RestClient(Constants.LoginWebAPIProtocol + "://" + App.TcpClient.Address + Constants.WebAPIPath);
            var request = new RestRequest("cart/checkout", Method.POST);
            request.AddParameter("CartID", cartId);
            return client.ExecuteAsync(request);
        }
    }
}
