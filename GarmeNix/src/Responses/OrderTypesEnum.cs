namespace GarmeNix.Responses
{
    /// <summary>
    /// What a pending order does: enter at a limit or stop-limit price, or close its position at a
    /// stop-loss or take-profit price.
    /// </summary>
    public enum OrderTypesEnum
    {
        BuyLimit,
        SellLimit,
        BuyStopLimit,
        SellStopLimit,
        StopLost,
        TakeProfit
    }
}
