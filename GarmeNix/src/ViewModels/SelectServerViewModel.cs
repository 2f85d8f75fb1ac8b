/*
 * Loads the server list once in the constructor and lets the page search it: SearchCommand passes
 * the text to ExecuteSearch, which puts either a filtered list or the full list into the page's
 * list view and updates IsListEmpty. SelectServer copies the chosen server's fields into the
 * shared ServerDomainConfig instance and then pushes a LoginPage that receives this view model.
 * SelectServerPage must be assigned before any search, because ExecuteSearch writes to its list
 * view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public partial class SelectServerViewModel : BaseViewModel
    {
        private bool _isListEmpty;
        public bool IsListEmpty
        {
            set { _isListEmpty = value; OnPropertyChanged("IsListEmpty"); }
        }

        readonly ICommand _searchCommand;
        string searchText;
        List<Server> _Servers;
        ServerService _serverService;
        public SelectServerPage SelectServerPage { get; internal set; } 

        public List<Server> Servers{ get { return _Servers; } }

        public string Version { get { return $"Version : {GarmeNix.App.AppVersion}"; } }

        public ICommand SearchCommand { get { return _searchCommand; } }

        public SelectServerViewModel()
        {
            _serverService = new ServerService();
            _Servers = _serverService.GetListOfServers();
            _searchCommand = new Command<string>((query) =>
            {
                ExecuteSearch(query);
            });
        }

        public void ExecuteSearch(string query)
        {
            // A null query, a query shorter than two characters, or a null server list shows the
            // full list: "a" shows everything, while "ab" goes through GetFilteredListOfServers.
            if (query != null && query.Length >= 2 && _Servers != null)
            {
                SelectServerPage.mySearchListview.ItemsSource = _serverService.GetFilteredListOfServers(query, _Servers);
            }
            else
            {
                SelectServerPage.mySearchListview.ItemsSource = _Servers;
            }
            // This is true when the list being shown has no entries.
            var shown = SelectServerPage.mySearchListview.ItemsSource;
            // A single MoveNext on a fresh enumerator avoids counting the whole IEnumerable, and a
            // null source also counts as empty.
            IsListEmpty = shown == null || !shown.GetEnumerator().MoveNext();
        }

        internal async void SelectServer(string Server)
        {
            
            // The fields are cleared first, so if no name matches, the config holds empty values
            // instead of the previous server's values.
            ServerDomainConfig.Instance.ServerIP = string.Empty;
            ServerDomainConfig.Instance.ServerDomain = string.Empty;
            ServerDomainConfig.Instance.ServerLogo = string.Empty;
            ServerDomainConfig.Instance.ServerName = string.Empty;
            {
                foreach (var serv in _Servers)
                {
                    // Matching is exact and case-sensitive, and Server must not be null; every
                    // match is applied, so with duplicate names the last one wins.
                    if (Server.Equals(serv.Name))
                    {
                        ServerDomainConfig.Instance.ServerIP = serv.Value;
                        ServerDomainConfig.Instance.ServerDomain = serv.Domain;
                        ServerDomainConfig.Instance.ServerLogo = serv.Logo;
                        ServerDomainConfig.Instance.ServerName = serv.Name;                        
                    }
                }
            }
           
            await Application.Current.MainPage.Navigation.PushAsync(new LoginPage(null, this));
        }
        public LoginViewModel LoginViewModel { get; internal set; }
        public CreateDemoViewModel CreateDemoViewModel { get; internal set; }
        public ViewsModels.AddClientViewModel AddClientViewModel { private get; set; }
        public override void OnCallBack()
        {
        }
        private void ExecuteSearch2(string query)
        {
        }


    }

 
}
