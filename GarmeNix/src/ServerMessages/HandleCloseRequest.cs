/*
 * Handles a close result; DoAction and DefineAccHistory, which takes a close row and an opening
 * ticket, both return without changing state.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class HandleCloseRequest : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }

        public void DefineAccHistory(string CloseRow, string OpenTiket)
        {
        }
    }
}
