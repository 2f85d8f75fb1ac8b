using System.Collections.Generic;
using System.IO;
using GarmeNix.Models.ServerResponses;
using SQLite;
using Xamarin.Essentials;

namespace GarmeNix.Databases
{
    /// <summary>
    /// The manager's clients, kept in the app's data folder.
    /// </summary>
    public class ClientDatabase
    {
        readonly SQLiteConnection db;

        public ClientDatabase()
        {
            db = new SQLiteConnection(Path.Combine(FileSystem.AppDataDirectory, "Clients.db3"));
            db.CreateTable<ManagerClient>();
        }

        /// <summary>
        /// The list replaces the clients kept before.
        /// </summary>
        public void SaveAll(List<ManagerClient> clients)
        {
            db.RunInTransaction(() =>
            {
                db.DeleteAll<ManagerClient>();
                db.InsertAll(clients);
            });
        }
    }
}
