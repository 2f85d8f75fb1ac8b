/*
 * Handles an alert-hit server message; DoAction receives the parameters and changes no state.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    partial class HandleAlertHit : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
