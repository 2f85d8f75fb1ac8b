/*
 * Removes from AccountHistoryPage.History the row whose first column equals the third message
 * parameter, then posts "RemoveAccountHistoryRow" to listeners.
 */
using Syncfusion.SfChart.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    partial class HandleDeleteAccountHistoryRow : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
            // The count check confirms a match exists before First() is called, so First() cannot
            // throw here; only the first matching row is removed per message.
            if (AccountHistoryPage.History.Where(a => a.Columns[0] == ProcessParameters[2]).Count() > 0)
            {
                AccountHistoryPage.History.Remove(AccountHistoryPage.History.Where(a => a.Columns[0] == ProcessParameters[2]).First());
                MessagingCenter.Send(new object(), "RemoveAccountHistoryRow");
            }
        }
    }
}
