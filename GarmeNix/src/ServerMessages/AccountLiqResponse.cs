/*
 * Handles the AccountLiq server result; DoAction takes the parameter list and changes no state.
 */
using System.Collections.Generic;
using GarmeNix.ViewModels;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class AccountLiqResponse : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
