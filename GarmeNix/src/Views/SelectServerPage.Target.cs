using System.Collections.Generic;
using System.Threading.Tasks;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    public partial class SelectServerPage
    {
        Xamarin.Forms.Page targetPage;

        /// <summary>
        /// The server page as the login and demo pages open it: the given servers to choose from.
        /// </summary>
        public SelectServerPage(List<Server> servers)
        {
            InitializeComponent();
            BindingContext = new SelectServerViewModel(Navigation, servers) { SelectServerPage = this };
        }

        SelectServerViewModel ViewModel => (SelectServerViewModel)BindingContext;

        /// <summary>
        /// The server shown as chosen when the page opens.
        /// </summary>
        public Server SelectedServer
        {
            get => ViewModel.SelectedDemoServer;
            set => ViewModel.SelectedDemoServer = value;
        }

        /// <summary>
        /// The page the chosen server is for.
        /// </summary>
        public void SetTargetPage(Xamarin.Forms.Page page) => targetPage = page;

        /// <summary>
        /// The page the server was chosen for opens over the main page with its view model, unless
        /// the main page shows that view model already (the login page choosing its server).
        /// </summary>
        internal Task OpenTarget()
        {
            var viewModel = (object)ViewModel.CreateDemoViewModel ?? ViewModel.LoginViewModel;
            if (targetPage == null || Application.Current.MainPage.BindingContext == viewModel)
                return Task.CompletedTask;
            targetPage.BindingContext = viewModel;
            return Application.Current.MainPage.Navigation.PushModalAsync(targetPage);
        }

        public void SetTargetViewmodel(LoginViewModel viewModel) => ViewModel.LoginViewModel = viewModel;

        public void SetTargetViewmodel(CreateDemoViewModel viewModel) => ViewModel.CreateDemoViewModel = viewModel;

        public void SetTargetViewmodel(ViewsModels.AddClientViewModel viewModel) => ViewModel.AddClientViewModel = viewModel;
    }
}
