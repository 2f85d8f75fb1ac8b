namespace GarmeNix.Services
{
    /// <summary>
    /// A mail to send: to a department when it names one, from the user, with its subject and body.
    /// </summary>
    public class SendMailRequest
    {
        public int? DeptIds { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Username { get; set; }
    }
}
