using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public partial class SelectServerViewModel
    {
        readonly INavigation navigation;
        readonly List<Server> recentServers;
        Server selectedDemoServer;
        bool isPopupLayoutVisible;
        List<DemoServersDataModel> demoServers;

        /// <summary>
        /// The servers offered are the given ones (the shipped list when none are given); the
        /// flags and user name tell where the page was opened from.
        /// </summary>
        public SelectServerViewModel(INavigation navigation, List<Server> servers = null, bool fromLogin = false, bool isLogout = false, string userName = null) : this()
        {
            this.navigation = navigation;
            recentServers = servers?.Where(server => server != null).ToList() ?? new List<Server>(Servers);
            if (recentServers.Count == 0)
                recentServers.AddRange(Servers);
            RemoveServerFromRecentCommand = new Command<Server>(server => recentServers.Remove(server));
            DoneCommand = new Command(Done);
            LoadRecentServers();
        }

        public ICommand RemoveServerFromRecentCommand { get; }

        public ICommand DoneCommand { get; }

        public List<DemoServersDataModel> DemoServers
        {
            get => demoServers;
            private set { demoServers = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The chosen server goes straight to the page that asked for one.
        /// </summary>
        public Server SelectedDemoServer
        {
            get => selectedDemoServer;
            set
            {
                selectedDemoServer = value;
                if (value == null)
                    return;
                if (LoginViewModel != null)
                    LoginViewModel.SelectedServer = value;
                if (CreateDemoViewModel != null)
                    CreateDemoViewModel.SelectedServer = value;
                if (AddClientViewModel != null)
                    AddClientViewModel.SelectedServer = value;
            }
        }

        public bool IsPopupLayoutVisible
        {
            get => isPopupLayoutVisible;
            set { isPopupLayoutVisible = value; OnPropertyChanged(); }
        }

        public void LoadRecentServers()
        {
            DemoServers = recentServers.Select(server => new DemoServersDataModel { DemoServer = server }).ToList();
        }

        /// <summary>
        /// Closes the page once a server is chosen, then opens the page it was chosen for.
        /// </summary>
        async void Done()
        {
            if (SelectedDemoServer == null)
                return;
            await navigation.PopModalAsync();
            await (SelectServerPage?.OpenTarget() ?? Task.CompletedTask);
        }
    }

    public class DemoServersDataModel
    {
        public Server DemoServer { get; set; }

        public string Name => DemoServer.CompanyName;
    }
}
