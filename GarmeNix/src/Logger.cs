using System;
using System.IO;

namespace GarmeNix
{
    /// <summary>
    /// Appends time-stamped lines to GarmeNix.log in the user's local application data folder.
    /// </summary>
    public static class Logger
    {
        static readonly string LogPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GarmeNix.log");

        public static void WriteToLog(string Message)
        {
            lock (LogPath)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
                File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + Message + Environment.NewLine);
            }
        }
    }
}
