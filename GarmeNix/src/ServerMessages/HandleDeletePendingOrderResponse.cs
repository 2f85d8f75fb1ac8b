/*
 * When a pending order is deleted, asks the positions page to refresh by sending "PositionsPage",
 * but only while Cache.CurrentPositiomPageOpen is true; the parameters are never read.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    partial class HandleDeletePendingOrderResponse : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
            if (Cache.CurrentPositiomPageOpen)
            {
                MessagingCenter.Send(new object(), "PositionsPage");
            }
        }
    }
}
