/*
 * Removes a deleted client's account from Cache.Accounts and asks the clients page to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    partial class DeleteClientResponse : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
            // ProcessParameters[2] holds the account id as text; for example, "42" matches AccID
            // 42. With fewer than three parameters the index throws, and if no id matches, nothing
            // is removed or sent.
            if (Cache.Accounts.Where(account => account.AccID.ToString() == ProcessParameters[2]).Count() > 0)
            {
                Cache.Accounts.Remove(Cache.Accounts.Where(account => account.AccID == Convert.ToInt64(ProcessParameters[2])).First());
                MessagingCenter.Send(new object(), "UpdateClientsPage");
            }
        }       
    }
}
