/*
 * Drops from Cache.DeliveryItems every item whose ItemType equals the third message parameter.
 */
using System.Collections.Generic;
using System.Linq;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class HandleDeleteDeliveryItemRequest : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
            // ToList builds a new list that replaces the cache reference, so code still holding
            // the old list keeps all its items; no page is notified.
            Cache.DeliveryItems = Cache.DeliveryItems.Where(deliveryItem => deliveryItem.ItemType != ProcessParameters[2]).ToList();
        }
    }
}
