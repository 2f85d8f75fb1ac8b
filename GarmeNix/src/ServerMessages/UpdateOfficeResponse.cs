/*
 * Receives the update-office response and takes no action; the parameter list is left unread.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GarmeNix.Services;
using GarmeNix.Responses;
using GarmeNix.Views;
using GarmeNix.Resources;

namespace GarmeNix.ServerMessages
{
    partial class UpdateOfficeResponse : ServerResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {
        }
    }
}
