/*
 * Keeps the app's local SQLite store. The constructor opens the database file, creates the tables
 * for the nested row classes and UserInfo, and loads symbols, recent servers, users and journal
 * entries into the list properties. Each Save method looks up a row by a key column and then
 * updates or inserts, while each Load method replaces its list with a fresh query. The lists are
 * snapshots: only SaveServer and SaveUser reload theirs after writing, so the other lists stay as
 * they were until their Load method runs. Every Save and Load method catches its exceptions and
 * only logs the message, so a failed save or load still returns normally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using VFX.Net.Standard.Ext;
using Xamarin.Forms;
using System.IO;
using GarmeNix.Responses;
using System.Runtime.CompilerServices;

namespace GarmeNix
{
    public partial class SqliteDB
    {
        /// <summary>
        /// Full path of the database file, fixed once in the constructor from the app data folder
        /// and the file name.
        /// </summary>
        readonly string dbPath;

        /// <summary>
        /// Open connection used by every method here; it is public, so other code can also run
        /// queries on it directly.
        /// </summary>
        public SQLiteConnection db;

        List<SymbolDB> symbolsList;

        List<Account> accountsList;

        List<Server> recentServers;

        List<UserInfo> allUsers;

        List<Journal> journalList;

        /// <summary>
        /// Each list property is replaced as a whole by its Load method rather than edited in
        /// place, so a reference taken earlier keeps the old rows.
        /// </summary>
        public List<SymbolDB> SymbolsList { get => symbolsList; private set => symbolsList = value; }

        public List<Account> AccountsList { get => accountsList; private set => accountsList = value; }

        public List<Server> RecentServers { get => recentServers; private set => recentServers = value; }

        public List<UserInfo> AllUsers { get => allUsers; private set => allUsers = value; }

        public List<Journal> JournalList { get => journalList; private set => journalList = value; }

        /// <summary>
        /// Opening the connection and creating the tables run outside any try block, so a failure
        /// there throws out of the constructor, unlike the Save and Load methods.
        /// </summary>
        public SqliteDB()
        {

            var sqliteFilename = "VFXMobileDB.db3";

            // The database sits in the app's data folder, which the phone provides (on iOS the
            // Library folder beside the Personal folder).
            string libraryPath = Xamarin.Essentials.FileSystem.AppDataDirectory;

            dbPath = Path.Combine(libraryPath, sqliteFilename);

            // sqlite-net creates the database file if it does not exist yet.
            db = new SQLiteConnection(dbPath);

            // Dynamically create all the tables

            db.CreateTable<SymbolDB>();

            db.CreateTable<Server>();

            db.CreateTable<FullServer>();

            db.CreateTable<Settings>();

            // UserInfo is declared outside this class but carries its own Table attribute, so its
            // rows go to UsersInfoList, the table that LoadUsers and SaveUser query.
            db.CreateTable<UserInfo>();

            db.CreateTable<Journal>();

            //Dynamically load all the first time data

            LoadSymbols();

            LoadServers();

            LoadUsers();

            LoadJournal();

        }

        #region Journal

        public void SaveJournal(Journal journal)
        {

            try
            {
                // Query returns a list, so FirstOrDefault yields null when no row matches; a new
                // entry whose ID is still 0 matches nothing and is inserted, after which
                // sqlite-net writes the generated key back into journal.ID.
                var existingConfig = db.Query<Journal>("select * from Journal where ID=?", journal.ID).FirstOrDefault();

                // Update finds the row by the primary key of the passed object, which here is the
                // same ID used in the lookup.
                if (existingConfig != null)

                    db.Update(journal);

                else

                    db.Insert(journal);

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot save Journal in DB. " + ex.Message);
            }
        }

        /// <summary>
        /// SaveJournal does not call this, so new entries show up in JournalList only after the
        /// next load.
        /// </summary>
        public void LoadJournal()
        {

            try
            {

                JournalList = db.Query<Journal>("select * from Journal");

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot Get Journal. " + ex.Message);
            }
        }

        #endregion

        #region Symbols
        public void SaveSymbol(SymbolDB symbolDB)
        {

            try
            {
                // SymbolName is the primary key of Symbols, so at most one row matches and Update
                // writes to that same row.
                var existingConfig = db.Query<SymbolDB>("select * from Symbols where SymbolName=?", symbolDB.SymbolName).FirstOrDefault();

                if (existingConfig != null)

                    db.Update(symbolDB);

                else

                    db.Insert(symbolDB);
                
            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot save Symbol in DB. " + ex.Message);
            }
        }

        /// <summary>
        /// Called from the constructor; on failure SymbolsList keeps its earlier value, which is
        /// null on the first call.
        /// </summary>
        public void LoadSymbols()
        {

            try
            {

                SymbolsList = db.Query<SymbolDB>("select * from Symbols");

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot Get Symbols. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the same lookup and upsert as SaveSymbol and writes every column of the object, not
        /// only GroupingIndex.
        /// </summary>
        public void SaveSymbolGrouping(SymbolDB symbolDB)
        {

            try
            {
                var existingConfig = db.Query<SymbolDB>("select * from Symbols where SymbolName=?", symbolDB.SymbolName).FirstOrDefault();

                if (existingConfig != null)

                    db.Update(symbolDB);

                else

                    db.Insert(symbolDB);

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot save Symbol in DB. " + ex.Message);
            }
        }

        public void SaveSymbolList(IEnumerable<SymbolDB> symbolDBs)
        {

            try
            {

                // Rows whose SymbolName already exists are replaced as a whole and the others are
                // added, with no lookup per item; SymbolsList is not refreshed afterwards.
                db.InsertOrReplaceAll(symbolDBs);

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot save Symbol in DB. " + ex.Message);
            }
        }
        #endregion

        #region Saved Symbols
        public void SaveSavedSymbol(SavedSymbol savedSymbol)
        {

            try
            {
                // Upsert keyed on the Symbol column; this class keeps no cached list of saved
                // symbols, so no reload follows.
                var existingConfig = db.Query<SavedSymbol>("select * from SavedSymbols where Symbol=?", savedSymbol.Symbol).FirstOrDefault();

                if (existingConfig != null)

                    db.Update(savedSymbol);

                else

                    db.Insert(savedSymbol);

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot save Account in DB. " + ex.Message);
            }
        }
        #endregion

        #region Servers
        public void SaveServer(Server server)
        {

            try
            {
                // The lookup matches on ServerName, but Update writes to the row whose ID equals
                // server.ID, so a caller updating an existing name must pass the object with its
                // stored ID.
                var existingConfig = db.Query<Server>("select * from RecentServers where ServerName=?", server.ServerName).FirstOrDefault();

                if (existingConfig != null)

                    db.Update(server);

                else

                    db.Insert(server);

                // Reloads RecentServers so the cached list includes the row just written; this is
                // skipped when the insert or update throws.
                LoadServers();

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot save Server in DB. " + ex.Message);
            }
        }

        public void LoadServers()
        {

            try
            {

                RecentServers = db.Query<Server>("select * from RecentServers");

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot Get Servers. " + ex.Message);
            }
        }

        #endregion

        #region Settings
        public void SaveSettings(Settings config)
        {

            try
            {
                // Name is the primary key of Settings, so each name holds a single value and
                // saving the same name again overwrites it.
                var existingConfig = db.Query<Settings>("select * from Settings where Name=?", config.Name).FirstOrDefault();

                if (existingConfig != null)

                    db.Update(config);

                else

                    db.Insert(config);

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot save Config in DB. " + ex.Message);
            }
        }
        #endregion

        #region Users
        public void SaveUser(UserInfo user)
        {
            try
            {
                var existingConfig = db.Query<UserInfo>("select * from UsersInfoList where ID=?", user.ID).FirstOrDefault();

                if (existingConfig != null)

                    db.Update(user);

                else

                    db.Insert(user);

                // Refreshes AllUsers only after a successful write; an exception from Insert or
                // Update jumps past this.
                LoadUsers();
            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot save User in DB. " + ex.Message);
            }
        }

        public void LoadUsers()
        {

            try
            {

                AllUsers = db.Query<UserInfo>("select * from UsersInfoList");

            }
            catch (Exception ex)
            {
                Behaviors.LoggerBehavior.log("Cannot Get Users. " + ex.Message);
            }
        }
        #endregion

        #region Tables
        /// <summary>
        /// Row keyed by SymbolName that stores the visibility and favourite flags, the three order
        /// indexes, Cart and two long IDs.
        /// </summary>
        [Table("Symbols")]
        public class SymbolDB
        {
            private string symbolName;
            private bool isVisible;
            private bool isFavorite;
            private int index;
            private int favIndex;
            private int groupingIndex;
            private string cart;
            private long id;
            private long parentId;

            [PrimaryKey, Column("SymbolName")]
            public string SymbolName { get => symbolName; set => symbolName = value; }

            public bool IsVisible { get => isVisible; set => isVisible = value; }

            public bool IsFavorite { get => isFavorite; set => isFavorite = value; }

            public int Index { get => index; set => index = value; }

            public int FavIndex { get => favIndex; set => favIndex = value; }

            public int GroupingIndex { get => groupingIndex; set => groupingIndex = value; }

            public string Cart { get => cart; set => cart = value; }

            public long Id { get => id; set => id = value; }

            public long ParentId { get => parentId; set => parentId = value; }
        }

        /// <summary>
        /// The generated integer ID is the key here, so the schema itself does not keep server
        /// names unique.
        /// </summary>
        [Table("RecentServers")]
        public class Server
        {
            private int id;
            private string serverName;

            [PrimaryKey, AutoIncrement, Column("ID")]
            public int ID { get => id; set => id = value; }

            [Column("ServerName")]
            public string ServerName { get => serverName; set => serverName = value; }
        }

        /// <summary>
        /// The ServerName property is stored in a column named ID, which is also the primary key,
        /// so there is one row per server name.
        /// </summary>
        [Table("AllServers")]
        public class FullServer
        {
            private string serverName;
            private string serverData;
            private string serverSymbols;

            [PrimaryKey, Column("ID")]
            public string ServerName { get => serverName; set => serverName = value; }

            [Column("ServerData")]
            public string ServerData { get => serverData; set => serverData = value; }

            [Column("ServerSymbols")]
            public string ServerSymbols { get => serverSymbols; set => serverSymbols = value; }
        }

        /// <summary>
        /// Plain name and value pairs, with every value stored as a string.
        /// </summary>
        [Table("Settings")]
        public class Settings
        {
            private string name;
            private string value;

            [PrimaryKey, Column("Name")]
            public string Name { get => name; set => name = value; }

            [Column("Value")]
            public string Value { get => this.value; set => this.value = value; }
        }

        /// <summary>
        /// Each entry gets a generated ID and stores a timestamp and its text.
        /// </summary>
        [Table("Journal")]
        public class Journal
        {
            private int id;
            private DateTime dateTime;
            private string information;

            [PrimaryKey, AutoIncrement, Column("ID")]
            public int ID { get => id; set => id = value; }

            [Column("DateTime")]
            public DateTime DateTime { get => dateTime; set => dateTime = value; }

            [Column("Information")]
            public string Information { get => information; set => information = value; }
        }
        #endregion
    }
}
