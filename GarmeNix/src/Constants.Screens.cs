namespace GarmeNix
{
    public static partial class Constants
    {
        /// <summary>The trading screen last opened (managing a trade or a pending order).</summary>
        public static TradingScreens CurrentActiveDialog;
    }
}
