/*
 * Handles the delivery-items result; DoAction returns without touching itemData or any cache.
 */
using System.Collections.Generic;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class GetDeliveryItemsResponse : ServerResult
    {
        private string[] itemData;
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
