/*
 * Handles the close-position server message; DoAction receives the parameter list, reads none of
 * it and changes no cache or page.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Newtonsoft.Json;

namespace GarmeNix.ServerMessages
{
    partial class HandleClosePositionRefliction : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
