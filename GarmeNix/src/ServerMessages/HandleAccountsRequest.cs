/*
 * Handles the accounts result; DoAction and the SetCurrentAccountName helper, which takes four
 * name parts, both return without reading their arguments.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    partial class HandleAccountsRequest : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }

        void SetCurrentAccountName(string firstName, string secondName, string thirdName, string lastName)
        {
        }
    }
}
