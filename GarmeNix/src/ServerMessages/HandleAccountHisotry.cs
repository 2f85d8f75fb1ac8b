/*
 * Handles the account-history server result; DoAction receives the parameters and changes no
 * state.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class HandleAccountHisotry : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
