/*
 * Keeps one lazily opened SQLite connection for the app, guarded by a single lock. It offers reads
 * and writes for last-update timestamps, localized texts, the stored user, the mall and the mall's
 * campaigns. Every method takes the lock and then goes through Connection, which opens the file
 * and creates the five tables on first use. Changing DatabasePath closes the connection, so the
 * next call reopens at the new path. Saving the user, the mall or campaigns deletes and writes
 * rows inside one transaction, so a failure leaves the old rows in place.
 */
using System.Collections.Generic;
using System.IO;
using EvtaNix.Libs.Core;
using SQLite;

namespace EvtaNix.ShoppingCenter
{
    /// <summary>
    /// A stored timestamp: when the data kept under Key was last brought up to date ("yyyy-MM-dd HH:mm:ss", UTC).
    /// </summary>
    [Table("TbLocalData")]
    public class TbLocalData
    {
        /// <summary>
        /// Key is the primary key, so SaveLocalData overwrites the single timestamp kept for each
        /// key.
        /// </summary>
        [PrimaryKey]
        public string Key { get; set; }
        public string LastModified { get; set; }
    }

    /// <summary>
    /// A text in one language.
    /// </summary>
    [Table("TbLocalize")]
    public class TbLocalize
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public string Key { get; set; }
        public string Language { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// The local SQLite database: timestamps, texts, the stored user, the mall and its campaigns.
    /// </summary>
    public class DBManager
    {
        private static DBManager _instance;
        public static DBManager SharedInstance => _instance ??= new DBManager();

        /// <summary>
        /// Monitor locks are reentrant, so a method already holding this lock can still read
        /// Connection, which takes it again.
        /// </summary>
        private readonly object sync = new object();
        private string databasePath;
        private SQLiteConnection connection;

        /// <summary>
        /// The database file; by default DbName in the app's FolderPath. Setting it closes the open file.
        /// </summary>
        public string DatabasePath
        {
            // Without an explicit path, the default is rebuilt on each read from
            // ApplicationManager's callback.
            get { return databasePath ?? Path.Combine(ApplicationManager.SharedCallback.FolderPath, ApplicationManager.SharedCallback.DbName); }
            set
            {
                lock (sync)
                {
                    // Closing here makes the next read of Connection open the new file instead of
                    // the old one.
                    connection?.Close();
                    connection = null;
                    databasePath = value;
                }
            }
        }

        public SQLiteConnection Connection
        {
            get
            {
                lock (sync)
                {
                    if (connection == null)
                    {
                        // CreateTable runs for every table each time a connection opens, so a new
                        // file gets all five tables.
                        connection = new SQLiteConnection(DatabasePath);
                        connection.CreateTable<TbLocalData>();
                        connection.CreateTable<TbLocalize>();
                        connection.CreateTable<TUser>();
                        connection.CreateTable<TMall>();
                        connection.CreateTable<TCampaign>();
                    }
                    return connection;
                }
            }
        }

        public TbLocalData GetLocalData(string key)
        {
            // FindWithQuery gives the first matching row, or null when there is none.
            lock (sync)
                return Connection.FindWithQuery<TbLocalData>("SELECT * FROM TbLocalData WHERE Key = ?", key);
        }

        public void SaveLocalData(string key, string lastModified)
        {
            lock (sync)
                Connection.InsertOrReplace(new TbLocalData { Key = key, LastModified = lastModified });
        }

        public TbLocalize GetLocalizedText(string key, string language)
        {
            lock (sync)
                return Connection.FindWithQuery<TbLocalize>("SELECT * FROM TbLocalize WHERE Key = ? AND Language = ?", key, language);
        }

        public TUser GetStoredUser()
        {
            lock (sync)
                return Connection.FindWithQuery<TUser>("SELECT * FROM TUser");
        }

        /// <summary>
        /// Keeps this user as the only stored one.
        /// </summary>
        public void SaveUser(TUser user)
        {
            lock (sync)
                Connection.RunInTransaction(() =>
                {
                    // Deleting every other user before the upsert keeps at most one row, which is
                    // the row GetStoredUser's unfiltered query returns.
                    Connection.Execute("DELETE FROM TUser WHERE UserId <> ?", user.UserId);
                    Connection.InsertOrReplace(user);
                });
        }

        public TMall GetMall()
        {
            lock (sync)
                return Connection.FindWithQuery<TMall>("SELECT * FROM TMall");
        }

        /// <summary>
        /// Keeps this mall as the only stored one.
        /// </summary>
        public void SaveMall(TMall mall)
        {
            lock (sync)
                Connection.RunInTransaction(() =>
                {
                    Connection.Execute("DELETE FROM TMall WHERE Id <> ?", mall.Id);
                    Connection.InsertOrReplace(mall);
                });
        }

        /// <summary>
        /// When several campaigns of the same kind exist, the one with the lowest Id is returned.
        /// </summary>
        public TCampaign GetCampaign(int mallId, TCampaign.TipoCampagnaEnum tipo)
        {
            lock (sync)
                return Connection.FindWithQuery<TCampaign>("SELECT * FROM TCampaign WHERE MallId = ? AND TipoCampagna = ? ORDER BY Id", mallId, (int)tipo);
        }

        /// <summary>
        /// Replaces the stored campaigns of the mall.
        /// </summary>
        public void SaveCampaigns(int mallId, List<TCampaign> campaigns)
        {
            lock (sync)
                Connection.RunInTransaction(() =>
                {
                    // The mall's old campaigns are deleted first, so an empty list leaves none
                    // stored; the transaction rolls back both steps if either one fails.
                    Connection.Execute("DELETE FROM TCampaign WHERE MallId = ?", mallId);
                    Connection.InsertAll(campaigns);
                });
        }
    }
}
