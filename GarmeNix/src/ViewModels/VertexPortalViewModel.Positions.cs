/*
 * Hands the portal pages the list that Cache.Positions returns.
 */
using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix.ViewModels
{
    public static partial class VertexPortalViewModel
    {
        public static List<OpenPosition> OpenPositionCollection => Cache.Positions;
    }
}
