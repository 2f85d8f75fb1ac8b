namespace GarmeNix.Helper
{
    /// <summary>
    /// The value an unset setting holds.
    /// </summary>
    public static class Empty
    {
        public const string StringValue = "";
    }
}
