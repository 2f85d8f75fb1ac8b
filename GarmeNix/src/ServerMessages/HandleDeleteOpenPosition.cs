/*
 * Handles an open-position delete result; DoAction leaves col, HistoryRows and Params as they are,
 * so Params stays null and HistoryRows stays empty.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class HandleDeleteOpenPosition : ServerResult
    {
        string[] col;
        List<AccountHistory> HistoryRows = new List<AccountHistory>();

        public string[] Params { get; private set; }

        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
