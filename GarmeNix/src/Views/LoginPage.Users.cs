using GarmeNix.Services;
using GarmeNix.ViewModels;

namespace GarmeNix.Views
{
    public partial class LoginPage
    {
        /// <summary>
        /// The login page filled in with a saved account: its server, login and password.
        /// </summary>
        public LoginPage(Userinfo user, Logos logos) : this()
        {
            if (BindingContext is LoginViewModel viewModel)
            {
                viewModel.SelectedServer = Vx.VxDatabase.FindServer(user.Server) ?? viewModel.SelectedServer;
                viewModel.FavoriteCommand.Execute(new UserInfo { UserName = user.Login, Password = user.Password });
            }
        }
    }
}
