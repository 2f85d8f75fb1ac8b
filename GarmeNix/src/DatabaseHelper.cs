using System.Collections.Generic;
using System.Linq;

namespace GarmeNix
{
    /// <summary>
    /// The saved users as the add-user page keeps them.
    /// </summary>
    public static class DatabaseHelper
    {
        public static List<UserInfo> GetUserInfo() => DatabaseConfiguration.GetUsers();

        /// <summary>
        /// The users whose login the app still holds.
        /// </summary>
        public static List<UserInfo> GetLoginResponseS() => GetUserInfo().Where(user => user.IsCurrentLogin).ToList();

        public static void UpdateCheckedProp(UserInfo user)
        {
            if (user == null)
                return;
            user.CheckedRetype = false;
            DatabaseConfiguration.Database.SaveUser(user);
        }

        public static void DropTableUserInfoResponse()
        {
            DatabaseConfiguration.Database.db.DeleteAll<UserInfo>();
            DatabaseConfiguration.Database.LoadUsers();
        }

        public static void AddUserInfo(UserInfo user)
        {
            DatabaseConfiguration.Database.SaveUser(user);
            DatabaseConfiguration.Database.LoadUsers();
        }
    }

    /// <summary>
    /// The basket settings of the session.
    /// </summary>
    public static partial class Settings
    {
        public static bool wasChecked;
        public static bool setChecked;
        public static string BasketValue;
        public static string AppearanceBasket;
    }

    public static partial class Strings
    {
        /// <summary>
        /// The hash key a production server expects from the app.
        /// </summary>
        public const string THASH_PROD = "vfxmobile";
    }
}
