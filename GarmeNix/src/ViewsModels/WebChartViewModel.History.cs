using System.Collections.Generic;
using System.Linq;
using GarmeNix.Helpers;
using GarmeNix.Responses;

namespace GarmeNix.ViewsModels
{
    public partial class WebChartViewModel
    {
        /// <summary>
        /// The chart symbol's candles the server sent, oldest first.
        /// </summary>
        public List<ChartCandle> ChartHistory { get; private set; } = new List<ChartCandle>();

        /// <summary>
        /// The candle still forming, up to the chart's end date.
        /// </summary>
        public ChartCandle HalfTick { get; private set; }

        /// <summary>
        /// The symbol's history: kept when it is the chart's symbol, and the forming candle asked
        /// for when the chart wants it.
        /// </summary>
        public void RecieveChartHistory(string resultParams, long symbolid, bool getHalfTick)
        {
            if (symbolid != ChartSymbolID || string.IsNullOrWhiteSpace(resultParams))
                return;
            ChartHistory = JsonHelpers.DeserializeList<ChartCandle>(resultParams.Trim());
            if (getHalfTick)
                App.TcpClient.GetHalfTick(symbolid, ChartPeriod, ChartToDate, this);
        }

        public void RecieveHalfTick(string resultParams, long symbolid)
        {
            if (symbolid != ChartSymbolID || string.IsNullOrWhiteSpace(resultParams))
                return;
            HalfTick = JsonHelpers.DeserializeList<ChartCandle>(resultParams.Trim()).LastOrDefault();
        }
    }
}
