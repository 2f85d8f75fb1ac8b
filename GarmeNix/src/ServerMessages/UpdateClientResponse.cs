/*
 * Renames each cached account whose LoginId equals ProcessParameters[1] and publishes it as
 * UPDATE_CLIENT_RESPONSE.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GarmeNix.Services;
using GarmeNix.Responses;
using GarmeNix.Views;
using GarmeNix.Resources;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    partial class UpdateClientResponse : ServerResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {
            GarmeNix.Cache.Accounts.ForEach(account =>
            {

                if (account.LoginId == ProcessParameters[1])
                {
                    // A match needs at least eight parameters: entries 3 and 5 are joined with one
                    // space, so "First" and "Last" give "First Last", and entry 7 becomes the
                    // username.
                    account.name = ProcessParameters[3] + " " + ProcessParameters[5];
                    account.username = ProcessParameters[7];
                    MessagingCenter.Send<ServerResult, Account>(this, "UPDATE_CLIENT_RESPONSE", account);
                }
            });
        }
    }
}
