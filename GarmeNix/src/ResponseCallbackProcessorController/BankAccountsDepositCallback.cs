using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarmeNix.ResponseCallbackProcessorController
{
    /// <summary>
    /// The portal's answer to the bank accounts a deposit can go to: its errors when it has any.
    /// </summary>
    public class BankAccountsDepositCallback
    {
        public List<CallbackError> Error { get; set; }

        public static BankAccountsDepositCallback InitiateBankAccountDepositCallback(string content) =>
            JsonConvert.DeserializeObject<BankAccountsDepositCallback>(content ?? "") ?? new BankAccountsDepositCallback { Error = new List<CallbackError> { new CallbackError { Desc = "No answer." } } };
    }

    public class CallbackError
    {
        public string Desc { get; set; }
    }
}
