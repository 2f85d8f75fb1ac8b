using System;
using System.Collections.Generic;
using System.Linq;
using CSharp.OperationResult;

namespace GarmeNix
{
    /// <summary>
    /// The saved users of the app's local store.
    /// </summary>
    public static class DatabaseConfiguration
    {
        static SqliteDB db;

        public static SqliteDB Database => db ?? (db = new SqliteDB());

        public static List<UserInfo> GetUsers() => Database.AllUsers ?? new List<UserInfo>();

        /// <summary>
        /// The user saved last that is not deleted; null when there is none.
        /// </summary>
        public static Tuple<UserInfo, OperationResult<UserInfo>> GetRecentUser()
        {
            try
            {
                var user = GetUsers().Where(u => u.IsDeleted != Constants.RecordDeleted).OrderByDescending(u => u.ID).FirstOrDefault();
                return Tuple.Create(user, OperationResult<UserInfo>.Create(user));
            }
            catch (Exception ex)
            {
                return Tuple.Create((UserInfo)null, OperationResult<UserInfo>.Error(ex));
            }
        }
    }
}
