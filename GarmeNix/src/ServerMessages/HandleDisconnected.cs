/*
 * Handles the disconnected server message; DoAction receives the parameters and changes no state.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class HandleDisconnected : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
