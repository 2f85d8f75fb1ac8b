namespace GarmeNix
{
    /// <summary>The trading screens that manage an open trade or a pending order.</summary>
    public enum TradingScreens
    {
        NONE,
        MANAGE_TRADES,
        MANAGE_PENDING
    }
}
