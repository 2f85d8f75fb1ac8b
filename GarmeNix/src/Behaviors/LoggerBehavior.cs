namespace GarmeNix.Behaviors
{
    public static class LoggerBehavior
    {
        /// <summary>
        /// Writes a line to the debug log.
        /// </summary>
        public static void log(string message) => System.Diagnostics.Debug.WriteLine(message);
    }
}
