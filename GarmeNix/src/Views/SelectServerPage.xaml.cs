/*
 * Hosts the server picker, whose state lives in SelectServerViewModel, used here under the alias
 * SelectionDemoPageViewModel. The login, demo-creation and add-user constructors seed that view
 * model with a one-item list holding their currently selected server. Only the login variant
 * passes true, plus its logout flag and user name. Each time the page appears the recent-server
 * list is reloaded, and on leaving, the selection is cleared. List selection, the confirm button
 * and the per-row remove buttons all write SelectedDemoServer on the view model.
 */
using Plugin.Connectivity.Abstractions;
using RestSharp;
using System;
using System.Collections.Generic;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelectionDemoPageViewModel = GarmeNix.ViewModels.SelectServerViewModel;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectServerPage : ContentPage
    {
        public SelectServerPage(LoginViewModel LoginViewModel)
        {
            InitializeComponent();
            var collection = new List<Server>() { (Server)LoginViewModel.SelectedServer };
            this.BindingContext = new SelectionDemoPageViewModel(Navigation,collection,true,LoginViewModel.IsLogout,LoginViewModel.UserName);
        }

        public SelectServerPage(CreateDemoViewModel CreateDemoViewModel)
        {
            InitializeComponent();
            var collection = new List<Server>() { (Server)CreateDemoViewModel.SelectedServer };
            this.BindingContext = new SelectionDemoPageViewModel(Navigation, collection, false);
        }

        public SelectServerPage(AddUserViewModel AddClientViewModel)
        {
            InitializeComponent();
            var collection = new List<Server>() { (Server)AddClientViewModel.SelectedServer };
            this.BindingContext = new SelectionDemoPageViewModel(Navigation, collection, false);
        }

        public SelectServerPage()
        {
            InitializeComponent();
            this.BindingContext = new SelectionDemoPageViewModel(Navigation);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The type check makes these lifecycle hooks do nothing when the binding context is of
            // another type.
            if (this.BindingContext is SelectionDemoPageViewModel)
            {
                var viewModel = this.BindingContext as SelectionDemoPageViewModel;
                viewModel.LoadRecentServers();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (this.BindingContext is SelectionDemoPageViewModel)
            {
                var viewModel = this.BindingContext as SelectionDemoPageViewModel;
                viewModel.SelectedDemoServer = null;
            }
        }

        private void list_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Only the first newly added row is used; its DemoServer becomes the view model's
            // selection and is marked IsSelected.
            var item = e.AddedItems[0] as DemoServersDataModel;
            var viewmodel = this.BindingContext as SelectionDemoPageViewModel;
            viewmodel.SelectedDemoServer = item.DemoServer;
            viewmodel.SelectedDemoServer.IsSelected = true;
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            var viewmodel = this.BindingContext as SelectionDemoPageViewModel;
            // Reads the selection from the list control itself; when no row is selected, the view
            // model's popup is shown instead.
            viewmodel.SelectedDemoServer = (listView.SelectedItem as DemoServersDataModel)?.DemoServer;
            if (viewmodel.SelectedDemoServer == null)
                viewmodel.IsPopupLayoutVisible = true;
        }

        private void RemoveServerFromRecentEvent(object sender, EventArgs e)
        {
            var viewmodel = this.BindingContext as SelectionDemoPageViewModel;
            // The ImageButton's CommandParameter carries the row's DemoServersDataModel: its
            // server is removed, the selection is dropped if it was that server, and the list is
            // reloaded so the row disappears.
            viewmodel.RemoveServerFromRecentCommand.Execute(((DemoServersDataModel)((ImageButton)sender).CommandParameter).DemoServer);
            if (viewmodel.SelectedDemoServer == ((DemoServersDataModel)((ImageButton)sender).CommandParameter).DemoServer)
                viewmodel.SelectedDemoServer = null;
            viewmodel.LoadRecentServers();
        }
    }
}
