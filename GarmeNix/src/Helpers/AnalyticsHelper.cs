using System.Threading.Tasks;

namespace GarmeNix.Helpers
{
    /// <summary>
    /// Reports a screen's failure to the app's log.
    /// </summary>
    public static class AnalyticsHelper
    {
        public static Task ReportErrorAsync(string source, string message, string stackTrace)
        {
            Logger.WriteToLog(source + ": " + message + "\n" + stackTrace);
            return Task.CompletedTask;
        }
    }
}
