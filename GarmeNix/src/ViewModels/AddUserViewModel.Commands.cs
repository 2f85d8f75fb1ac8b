/*
 * Adding a user refreshes the saved-user store; the login button logs in.
 */
namespace GarmeNix.ViewModels
{
    public partial class AddUserViewModel
    {
        void AddUserClicked() => RefreshUserInfoDatabase();

        void LoginButtonClicked() => Login();
    }
}
