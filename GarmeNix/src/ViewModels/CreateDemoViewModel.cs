/*
 * Backs the demo-account form: it packs the entered details into a CreateDemoData request, sends
 * it through the client access manager, then shows a popup whose OK action routes to account setup
 * or the home page. It leans on a LoginViewModel, assigned by its creator, for the server list,
 * the way back to the login screen and processing of created accounts. FromLogin records whether
 * the form was opened from the login screen and steers both the back path and the fallback
 * navigation.
 */
using Newtonsoft.Json;
using System;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;
using SelectServer = GarmeNix.Views.SelectServerPage;
using HomePage = GarmeNix.Views.Pages.Fragment_Pages.Home_Pages.Fragment_HomePage;

namespace GarmeNix.ViewModels
{
    public partial class CreateDemoViewModel : BaseViewModel
    {
        /// <summary>
        /// Link to the login view model; server selection, the back command and account processing
        /// all dereference it, so it must be set before they run.
        /// </summary>
        LoginViewModel loginViewModel;
        #region Commands
        public LoginViewModel LoginViewModel { get => loginViewModel; set => loginViewModel = value; }

        public ICommand CreateButtonCommand { get; }
        public ICommand LoginButtonCommand { get; }
        public ICommand SelectServerCommand { get; }
        public ICommand BackCommand { get; }
        #endregion

        #region Variables
        private string fullname;

        private bool _isEnabled;
        private string country;
        private string deposit;
        private string address;
        private string phone;
        private string email;

        private Server _selectedServer;
        private bool fromLogin;
        #endregion

        #region Constructor
        public CreateDemoViewModel() : base()
        {
            CreateButtonCommand = new Command(CreateClicked);
            LoginButtonCommand = new Command(LoginClicked);
            SelectServerCommand = new Command(SelectServerClicked);
            BackCommand = new Command(ExecuteBackButton);
            isEnabled = false;
        }

        #endregion

        #region Public Methods

        public string FullName { get => fullname; set => fullname = value; }
        public bool isEnabled { set => _isEnabled = value; }
        public string Country { get => country; set => country = value; }
        public string Deposit { get => deposit; set => deposit = value; }
        public string Address { get => address; set => address = value; }
        public string Phone { get => phone; set => phone = value; }
        public string Email { get => email; set => email = value; }
        public Server SelectedServer { get => _selectedServer; set => _selectedServer = value; }
        public bool FromLogin { get => fromLogin; internal set => fromLogin = value; }
        #endregion
        #region Commands
        /// <summary>
        /// Opens the server picker modally with a fresh CreateDemoPage and this view model as its
        /// targets, preselecting the current server.
        /// </summary>
        async void SelectServerClicked()
        {
            SelectServer selectServer = new SelectServer(LoginViewModel.AllServers);
            var page = new CreateDemoPage();
            selectServer.SetTargetPage(page);
            selectServer.SetTargetViewmodel(this);
            selectServer.SelectedServer = SelectedServer;
            await Application.Current.MainPage.Navigation.PushModalAsync(selectServer);
        }

        /// <summary>
        /// Disables and hides the form, binds a new LoginPage to the shared LoginViewModel, and
        /// lets CheckPageFromWhere choose the route from the FromLogin flag.
        /// </summary>
        void ExecuteBackButton(object obj)
        {
            isEnabled = false;
            var newpage = new LoginPage();
            pagereference.IsVisible = false;
            newpage.BindingContext = LoginViewModel;
            LoginViewModel.CheckPageFromWhere(fromLogin);
        }

        public override void OnCallBack()
        {

        }

        async void CreateClicked()
        {
            IsBusy = true;
            // The request is keyed by device ID and requires a selected server, since
            // _selectedServer.ID is read without a null check.
            var alldetails = new CreateDemoData()
            {
                UserId = Service.DeviceID,
                WebsiteId = _selectedServer.ID,
                Name = FullName,
                Country = Country,
                DepositAmt = Deposit,
                Address = Address,
                Email = Email,
                ContactNo = Phone
            };

            var result = await Service.Instance().ClientAccessManager.RequestDemoAccount(alldetails);
            if (result.HasError == false)
            {
                var dialog = new PopupPage();
                dialog.SetPageName("Create Demo");
                dialog.SetHeight(180);
                dialog.SetExtraMessageSize((18));

                // After an accepted request the device session is logged out; a failed logout is
                // only logged and the popup still follows.
                var result2 = await Service.Instance().ClientAccessManager.Logout(Service.DeviceID);
                if (result2.HasError)
                {
                    Service.Instance().Log("API Error (Logout from Demo): " + result2.Exception?.Message);
                }

                // Success is detected by the substring "Success" anywhere in the response content.
                if (result.Result.Content.Contains("Success"))
                {
                    dialog.SetMessage(result.Result.Message);
                    // Runs only once the user confirms the popup. The content passes through
                    // Utils.StringToUnicode before deserializing; code 0 hands the new accounts to
                    // the login view model, while any other code or a null response falls back to
                    // the home page, and only when the form came from the login screen.
                    dialog.SetOkAction(() =>
                    {
                        pagereference.IsActive = false;
                        var response = JsonConvert.DeserializeObject<CreateDemoResponse>(Utils.StringToUnicode(result.Result.Content));
                        if (response != null)
                        {
                            if (response.code == 0)
                            {
                                LoginViewModel.ProcessDemoAccountSetting(response.data.GetAccounts, fromLogin);
                            }
                            else if (fromLogin)
                            {
                                var homepage = new HomePage();
                                Service.LoginToHomePage(homepage);
                            }
                        }
                        else if (fromLogin)
                        {
                            var homepage = new HomePage();
                            Service.LoginToHomePage(homepage);
                        }
                    });
                }
                else
                {
                    SetErrorResponse(result);
                }

                await dialog.DisplayAlert();
            }
            else
            {
                // A failed request skips both the logout and the popup.
                ProcessDemoAccountClicked(pagereference, result);
            }
            IsBusy = false;
        }
        #endregion
    }
}
