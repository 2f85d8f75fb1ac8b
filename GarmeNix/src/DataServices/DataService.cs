namespace GarmeNix.DataServices
{
    public static class DataService
    {
        /// <summary>
        /// True while the advanced market watch shows the prices, which colours them itself.
        /// </summary>
        public static bool MarketWatchAdvanced { get; set; }
    }
}
