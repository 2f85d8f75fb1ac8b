namespace VFXConnections
{
    /// <summary>
    /// One server reply to a request: ResultCode (negative when refused), and ErrorCode and
    /// ResultParams as they came, still encrypted (VFXToken.DecryptServerParameters reads them).
    /// </summary>
    public class ServerResponse
    {
        public int ResultCode { get; set; }
        public string ErrorCode { get; set; }
        public string ResultParams { get; set; }
    }
}
