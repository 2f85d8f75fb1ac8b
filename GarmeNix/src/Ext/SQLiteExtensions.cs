using System.Collections;
using SQLite;

namespace VFX.Net.Standard.Ext
{
    public static class SQLiteExtensions
    {
        /// <summary>
        /// Inserts or replaces each object in one transaction; returns the rows written.
        /// </summary>
        public static int InsertOrReplaceAll(this SQLiteConnection db, IEnumerable objects)
        {
            var count = 0;
            db.RunInTransaction(() =>
            {
                foreach (var item in objects)
                    count += db.InsertOrReplace(item);
            });
            return count;
        }
    }
}
