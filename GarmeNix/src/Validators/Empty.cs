namespace GarmeNix.Validators
{
    /// <summary>
    /// The empty value a cleared field starts from.
    /// </summary>
    public static class Empty
    {
        public const string StringValue = "";
    }
}
