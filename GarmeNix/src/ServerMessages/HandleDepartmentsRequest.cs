/*
 * Handles the departments server result; DoAction receives the parameter list and changes no
 * state.
 */
using System.Collections.Generic;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class HandleDepartmentsRequest : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
