namespace GarmeNix.ViewModels
{
    /// <summary>The watch list's fixed codes: the group whose symbols it lists apart, and whether favourites show.</summary>
    public static class ConstantCodes
    {
        public static long GroupID { get; set; } = 381;
        public static bool IsFav { get; set; }
    }

    /// <summary>Where the quote search stands.</summary>
    public static class InfoP
    {
        public static int QuoteSearchIndex { get; set; }
    }
}
