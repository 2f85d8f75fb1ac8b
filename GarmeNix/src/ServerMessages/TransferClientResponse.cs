/*
 * Receives the transfer-client response and takes no action; its parameters and fields are not
 * read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GarmeNix.Resources;

namespace GarmeNix.ServerMessages
{
    partial class TransferClientResponse : ServerResult

    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {
        }
    }
}
