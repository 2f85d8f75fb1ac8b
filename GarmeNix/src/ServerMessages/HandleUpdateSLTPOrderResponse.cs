/*
 * Applies the message's SL and TP to every cached position whose PositionTicket equals Ticket and
 * calls firePosition on each. When no position matches, nothing changes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GarmeNix.ServerMessages
{
    partial class HandleUpdateSLTPOrderResponse : ServerResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {
            foreach (var p in GarmeNix.Cache.Positions.FindAll(s => s.PositionTicket == Ticket))

            {
                p.S_L = SL;
                p.T_P = TP;
                p.firePosition();
            }

        }
    }
}
