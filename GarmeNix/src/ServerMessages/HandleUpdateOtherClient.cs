/*
 * Copies the message's ClientParams onto every cached account whose LoginId equals
 * ProcessParameters[1], which must exist whenever the account list is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GarmeNix.ServerMessages
{
    partial class HandleUpdateOtherClient :ServerResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {
            Cache.Accounts.ForEach(account => { if (account.LoginId == ProcessParameters[1]) account.ClientParams = ClientParams; });
        }
    }
}
