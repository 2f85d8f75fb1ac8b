using System.Collections.Generic;
using GarmeNix.ViewModels;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    /// <summary>
    /// Receiving this message leaves every cached list and open screen unchanged.
    /// </summary>
    class AccountTransResponse : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
