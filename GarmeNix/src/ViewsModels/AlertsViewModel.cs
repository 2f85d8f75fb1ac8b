/*
 * Lists the user's alerts from the client's shared alerts file and asks the TCP client for the
 * alert list on construction. The create command and a non-null tap both push a new AlertPage onto
 * the app's navigation page.
 */
using MvvmHelpers;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
    public class AlertsViewModel : GarmeNix.ViewModels.BaseViewModel
    {
        #region [Properties]

        private string result;

        public bool IsListEmpty
        {
            set
            {
                _isListEmpty = value;
            }
        }
        private bool _isListEmpty;


        public ObservableCollection<Alert> Alerts { get; }

        #endregion [Properties]

        #region [Commands]

        public ICommand CreateAlertCommand { get; }

        public ICommand AlertsTapCommand { get; }

        #endregion Commands

        #region Constructor

        public AlertsViewModel()
        {
            // Alerts is the same collection object held in the client's alerts file, so changes
            // made there appear in this list.
            Alerts = Client.getInstance().cliFile.AlertsFile.Alerts;
            CreateAlertCommand = new Command(ExecuteCreateAlert);

            AlertsTapCommand = new Command<Alert>(AlertTapped);
            App.TcpClient.GetAlerts();
        }

        #endregion Constructor

        #region [Methods]

        private async void ExecuteCreateAlert(object obj)
        {
            await App.NavigatePage.PushAsync(new AlertPage());
        }

        /// <summary>
        /// Null taps are ignored; any other tap opens a new AlertPage.
        /// </summary>
        public async void AlertTapped(Alert alert)
        {
            if (alert != null)
            {
                await App.NavigatePage.PushAsync(new AlertPage(), true);
            }
            else
            {
                return;
            }

        }

        public override void OnCallBack()
        {

        }

        #endregion
    }
}
