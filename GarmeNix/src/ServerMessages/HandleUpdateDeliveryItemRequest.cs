/*
 * Applies a server update to the first cached delivery item whose SerialSequenceKey matches the
 * message, copying its request status and process date; a message that matches no item changes
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GarmeNix.Responses;
using System.Linq;
using GarmeNix.Views;
using GarmeNix.Resources;
using GarmeNix.Services;

namespace GarmeNix.ServerMessages
{
    partial class HandleUpdateDeliveryItemRequest : ServerResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {
            DeliveryItem item = Cache.DeliveryItems.FirstOrDefault(p => p.SerialSequenceKey == SerialSequenceKey);
                        
            if (item!=null)
            {
                item.RequestStatus = RequestStatus;
                item.ProcessDate = ProcessDate;
             

                // Only the first update that reports Processed flips SeenNotification; later ones
                // find it already true.
                if (item.RequestStatus== ClientRequestStatus.Processed  && !item.SeenNotification)
                {
                     item.SeenNotification = true;
                    
                    }

            }

           
        }
    }
}
