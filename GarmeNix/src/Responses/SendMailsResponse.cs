namespace GarmeNix.Responses
{
    /// <summary>
    /// The server's answer to a sent mail: whether it went, and how many errors it met.
    /// </summary>
    public class SendMailsResponse
    {
        public bool Successful { get; set; }
        public int ErrorsCount { get; set; }
    }
}
