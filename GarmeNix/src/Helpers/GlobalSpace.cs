namespace GarmeNix.Helpers
{
    /// <summary>
    /// Values the whole app shares while it runs.
    /// </summary>
    public static class GlobalSpace
    {
        /// <summary>
        /// The language the server answers in; 1 until the user picks another.
        /// </summary>
        public static int DefLanguageID { get; set; } = 1;

        /// <summary>
        /// The ask and bid volumes last shown for the current symbol.
        /// </summary>
        public static decimal CurAskVolume { get; set; }
        public static decimal CurBidVolume { get; set; }
    }
}
