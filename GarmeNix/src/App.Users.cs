using GarmeNix.Services;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class App
    {
        /// <summary>
        /// The app opens the page a NavPageMessage asks for: the add-client page over the home
        /// screen, or the login page.
        /// </summary>
        static App() => MessagingCenter.Subscribe<object, NavPageMessage>(typeof(App), nameof(NavPageMessage), (sender, message) =>
        {
            if (message.Page == Services.NavPages.NavigationPage.AddClientP)
                NavigatePage.PushAsync(new Views.AddClientPage());
            else
                NavigateToLoginPage();
        });
    }
}
