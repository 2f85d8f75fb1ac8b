/*
 * Receives the update-unit message and takes no action; the parameter list is never read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GarmeNix.ServerMessages
{
    partial class HandleUpdateUnit : ServerResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {


        }
    }
}
