/*
 * Handles the AccountTrans server result; DoAction receives the parameter list and changes no
 * state.
 */
using System.Collections.Generic;
using GarmeNix.ViewModels;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class AccountTransResponse : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
