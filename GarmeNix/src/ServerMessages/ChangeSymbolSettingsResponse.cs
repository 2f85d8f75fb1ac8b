/*
 * Handles the symbol-settings change result; the constructor and DoAction run no statements, so
 * selectedItem stays null after either call.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;

namespace GarmeNix.ServerMessages
{
    partial class ChangeSymbolSettingsResponse : ServerResult
    {

        private SymbolGroupModel selectedItem;

        public void DoAction(List<string> ProcessParameters)
        {
        }

        public ChangeSymbolSettingsResponse()
        {

        }
    }
}
