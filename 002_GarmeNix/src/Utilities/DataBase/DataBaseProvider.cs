using System;
using System.IO;
using SQLite;
using Xamarin.Essentials;

namespace GarmeNix.Utilities.DataBase
{
    /// <summary>
    /// The app's journal store: one SQLite file in the app's data folder.
    /// </summary>
    public class DataBaseProvider
    {
        static DataBaseProvider dataProvider;

        readonly SQLiteConnection db;

        public static DataBaseProvider DataProvider => dataProvider ?? (dataProvider = new DataBaseProvider());

        DataBaseProvider()
        {
            db = new SQLiteConnection(Path.Combine(FileSystem.AppDataDirectory, "VFXJournal.db3"));
            db.CreateTable<LogHistory>();
        }

        /// <summary>
        /// Returns the number of rows added.
        /// </summary>
        public int Save(LogHistory entry) => db.Insert(entry);
    }

    public class LogHistory
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string Message { get; set; }

        public string StackTrace { get; set; }

        public DateTime Time_Stamp { get; set; }
    }
}
