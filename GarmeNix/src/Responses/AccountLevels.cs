namespace GarmeNix.Responses
{
    /// <summary>
    /// An account's margin-call and stop-out levels, in percent of margin.
    /// </summary>
    public class AccountLevels
    {
        public decimal MarginCall { get; set; }
        public decimal StopOut { get; set; }
    }
}
