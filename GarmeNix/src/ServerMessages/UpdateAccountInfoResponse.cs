/*
 * Adds the cached account whose LoginId equals ProcessParameters[1] to UpdatedAccountsInfo. Find
 * yields null when no account matches, and that result is added just the same.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GarmeNix.Services;
using GarmeNix.Responses;
using GarmeNix.Views;
using GarmeNix.Resources;

namespace GarmeNix.ServerMessages
{
    partial class UpdateAccountInfoResponse : ServerResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {
            GarmeNix.Cache.UpdatedAccountsInfo.Add(GarmeNix.Cache.Accounts.Find(s=>s.LoginId==ProcessParameters[1]));
        }
    }
}
