using GarmeNix.Responses;

namespace GarmeNix.Common
{
    public static class AccountMethods
    {
        /// <summary>The account the session has selected.</summary>
        public static Account GetAccount() => VFXClientSession.SelectedAccount;
    }
}
