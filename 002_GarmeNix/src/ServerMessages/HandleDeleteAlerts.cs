using System.Collections.Generic;
using GarmeNix.Static;
using GarmeNix.Entities;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using Acr.UserDialogs;
using Syncfusion.SfAutoComplete.XForms;

namespace GarmeNix.ServerMessages
{
    /// <summary>
    /// Handling this message changes no cached data and sends no refresh notification.
    /// </summary>
    class HandleDeleteAlerts : ServerResult
    {
       
        public void DoAction(List<string> ProcessParameters)
        {
        }
    }
}
