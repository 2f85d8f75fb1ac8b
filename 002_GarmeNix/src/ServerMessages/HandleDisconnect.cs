using System.Collections.Generic;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    /// <summary>
    /// Handling this message changes no connection or screen state.
    /// </summary>
    class HandleDisconnect : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
