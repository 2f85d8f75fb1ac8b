using System.Collections.Generic;
using CSharp.OperationResult;
using GarmeNix.Models;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public partial class CreateDemoViewModel
    {
        /// <summary>
        /// The page showing this view model (CreateDemoPage hands itself on once bound).
        /// </summary>
        internal CreateDemoPage pagereference;

        /// <summary>
        /// A demo account can be asked for when a shipped server offers one.
        /// </summary>
        public bool IsCreate => LoginViewModel != null && UtilFunctions.AllowDemoAccount(LoginViewModel.AllServers).Count > 0;

        void LoginClicked() => ExecuteBackButton(null);

        void SetErrorResponse(OperationResult<DemoAccountReply> result) => Service.ShowToast(result.Result?.Message ?? "The demo account could not be created.");

        void ProcessDemoAccountClicked(CreateDemoPage page, OperationResult<DemoAccountReply> result) => Service.ShowToast(result.Exception.Message);
    }

    public partial class LoginViewModel
    {
        public static Country SelectedCountry { get; set; }

        /// <summary>
        /// Back from the demo page: the login form again (the demo page over it closes), or the
        /// server choice when it was not opened from the login page.
        /// </summary>
        public void CheckPageFromWhere(bool fromLogin)
        {
            if (fromLogin)
                Application.Current.MainPage.Navigation.PopModalAsync();
            else
                SelectServerCommand.Execute(null);
        }

        /// <summary>
        /// The demo accounts made are saved as users of the chosen server and listed.
        /// </summary>
        public void ProcessDemoAccountSetting(List<UserInfo> accounts, bool fromLogin)
        {
            foreach (var account in accounts)
            {
                account.IP = SelectedServer?.IP;
                Service.Instance().ClientAccessManager.UpdateRecord(account);
            }
            LoadData();
            CheckPageFromWhere(fromLogin);
        }
    }

    public class CreateDemoResponse
    {
        public int code { get; set; }

        public CreateDemoResponseData data { get; set; }
    }

    public class CreateDemoResponseData
    {
        public List<UserInfo> GetAccounts { get; set; }
    }

    public static class CountryViewModel
    {
        public static List<Country> Country_List { get; } = new List<Country>
        {
            new Country { Name = "United Kingdom", Code = "GB" },
            new Country { Name = "United States", Code = "US" },
            new Country { Name = "United Arab Emirates", Code = "AE" },
        };
    }
}
