/*
 * Handles a disconnect server message; DoAction receives the parameters and changes no state.
 */
using System.Collections.Generic;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class HandleDisconnect : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
