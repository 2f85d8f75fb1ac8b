using GarmeNix.Services;
using GarmeNix.ViewModels;

namespace GarmeNix.Views
{
    public partial class LoginPage
    {
        /// <summary>
        /// The login page as the app opens it, or as the server page opens it once a server is
        /// chosen there, with that server selected.
        /// </summary>
        public LoginPage(App app, SelectServerViewModel selectServerViewModel = null) : this()
        {
            if (selectServerViewModel != null && BindingContext is LoginViewModel viewModel)
                viewModel.SelectedServer = selectServerViewModel.Servers.Find(server => server.Name == ServerDomainConfig.Instance.ServerName);
        }
    }
}
