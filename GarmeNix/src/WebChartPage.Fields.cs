using System;

namespace GarmeNix
{
    public partial class WebChartPage
    {
        /// <summary>
        /// Price lines waiting for the chart; Init hands them over once it is ready.
        /// </summary>
        string moo = "";

        /// <summary>
        /// The page's handler of the chart's messages, kept while the page lives.
        /// </summary>
        Action<string> CallbackHelper;
    }
}
