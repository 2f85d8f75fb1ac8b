using System.Collections.Generic;
using GarmeNix.Responses;
using GarmeNix.ViewModels;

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

        public void SetTargetViewmodel(LoginViewModel viewModel) => ViewModel.LoginViewModel = viewModel;

        public void SetTargetViewmodel(CreateDemoViewModel viewModel) => ViewModel.CreateDemoViewModel = viewModel;
    }
}
