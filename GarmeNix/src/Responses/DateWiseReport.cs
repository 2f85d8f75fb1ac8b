namespace GarmeNix.Responses
{
    /// <summary>
    /// A statement row reported for a date; the statement page opens its sheet taller for it.
    /// </summary>
    public class DateWiseReport
    {
    }
}
