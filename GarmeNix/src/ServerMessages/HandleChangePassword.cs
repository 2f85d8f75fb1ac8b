/*
 * Handles the change-password server result; DoAction receives the parameter list and changes no
 * state.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class HandleChangePassword : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
