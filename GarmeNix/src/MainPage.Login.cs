using System.Threading.Tasks;
using GarmeNix.Views;

namespace GarmeNix
{
    public partial class MainPage
    {
        /// <summary>Opens the login page over the home page.</summary>
        public Task PushLoginPageAsync() => Navigation.PushAsync(new LoginPage());
    }
}
