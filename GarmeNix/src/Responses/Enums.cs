namespace GarmeNix.Responses
{
    /// <summary>
    /// The states the server gives its records.
    /// </summary>
    public static partial class Enums
    {
        public enum PositionStatus
        {
            Open,
            Closed
        }
    }
}
