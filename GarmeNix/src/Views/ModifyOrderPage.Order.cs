using GarmeNix.Responses;

namespace GarmeNix.Views
{
    public partial class ModifyOrderPage
    {
        PendingOrder pendingOrder;
        double ClosePrice, Volume, executionPrice;

        /// <summary>The order's symbol, whose latest price the form shows as the close price.</summary>
        MWSymbol pendingCandle => MWSymbol.Find(pendingOrder?.Symbol.ToString(System.Globalization.CultureInfo.InvariantCulture)) ?? new MWSymbol();

        /// <summary>Fills the form for the order's type: a limit or stop order's price can be changed, a stop loss's or take profit's can't.</summary>
        void condition(OrderTypesEnum type)
        {
            txtAmount.Value = Volume;
            SoftInput.Value = executionPrice;
            SoftInput.IsEnabled = type != OrderTypesEnum.StopLost && type != OrderTypesEnum.TakeProfit;
            lblClosePrice.Text = ClosePrice.ToString();
        }
    }
}
