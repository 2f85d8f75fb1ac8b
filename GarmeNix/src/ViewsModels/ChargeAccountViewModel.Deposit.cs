using Acr.UserDialogs;
using GarmeNix.Responses;

namespace GarmeNix.ViewsModels
{
    public partial class ChargeAccountViewModel
    {
        decimal _AmountValue;
        readonly UserDialogs _userDialogs = UserDialogs.Instance;

        public string Amount { get; set; }

        /// <summary>The balance of the account being charged, as the server last gave it.</summary>
        public static decimal Balance { get; private set; }

        public static void SetBalanceInstanceToZero() => Balance = 0;

        /// <summary>Asks the server for the account's summary, whose balance the deposit hint starts from.</summary>
        public static void GetDepositAmountHint(Account account)
        {
            if (account != null)
                App.TcpClient.GetAccountSummary();
        }
    }
}
