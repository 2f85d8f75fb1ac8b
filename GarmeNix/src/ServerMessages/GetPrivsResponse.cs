/*
 * Handles the privileges server result; DoAction receives the parameter list and changes no state.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    partial class GetPrivsResponse : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
