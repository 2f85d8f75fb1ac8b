using System;

namespace GarmeNix.Utilities.DataBase
{
    /// <summary>
    /// The app's journal store: the local store's Journal table (SqliteDB), which the journal screen reads.
    /// </summary>
    public class DataBaseProvider
    {
        static DataBaseProvider dataProvider;

        public static DataBaseProvider DataProvider => dataProvider ?? (dataProvider = new DataBaseProvider());

        /// <summary>
        /// Keeps the entry as a journal entry of its time; returns the number of rows added.
        /// </summary>
        public int Save(LogHistory entry) => DatabaseConfiguration.Database.db.Insert(new SqliteDB.Journal { DateTime = entry.Time_Stamp, Information = entry.Message });
    }

    public class LogHistory
    {
        public string Message { get; set; }

        public string StackTrace { get; set; }

        public DateTime Time_Stamp { get; set; }
    }
}
