namespace GarmeNix
{
    public static class CurrentAccountRestrictions
    {
        /// <summary>
        /// The dealing server's time, as the session last learnt it, in the form requests carry.
        /// </summary>
        public static string ServerTime() => App.TcpClient.ServerTime.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
