using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNix;
using static GarmeNix.SqliteDB;

namespace TraderVision.Services
{
    /// <summary>
    /// The journal the app keeps in its local store, by day.
    /// </summary>
    public class JournalManager
    {
        public static JournalManager Instance { get; } = new JournalManager();

        /// <summary>
        /// The entries written on the day of the date, oldest first.
        /// </summary>
        public List<Journal> GetJournal(DateTime date)
        {
            DatabaseConfiguration.Database.LoadJournal();
            return (DatabaseConfiguration.Database.JournalList ?? new List<Journal>())
                .Where(j => j.DateTime.Date == date.Date).OrderBy(j => j.DateTime).ToList();
        }
    }
}
