using GarmeNix.Services;

namespace GarmeNix.Views
{
    /// <summary>
    /// The login page for an account that signs in with a second step: the same form, filled in.
    /// </summary>
    public class FTRLoginPage : LoginPage
    {
        public FTRLoginPage(Userinfo user, Logos logos) : base(user, logos)
        {
        }
    }
}
