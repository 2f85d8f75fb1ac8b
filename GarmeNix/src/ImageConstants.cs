namespace GarmeNix
{
    /// <summary>
    /// The names of the image files the app's views show.
    /// </summary>
    public static class ImageConstants
    {
        public const string TipIcon = "tip.png";
    }
}
