using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using GarmeNix.Static;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using GarmeNix.Entities;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Newtonsoft.Json;

namespace GarmeNix.ServerMessages
{
    /// <summary>
    /// Handling this message changes no positions, history or screens, despite the many namespaces
    /// imported in this file.
    /// </summary>
    class HandleClosePositionRefliction : ServerResult
    {
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
