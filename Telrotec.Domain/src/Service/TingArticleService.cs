/*
 * Stores TingArticle records in a SQLite file in the app's local folder and finds them by URL. The
 * constructor creates the table if it is missing, so it must run before Get, Insert or Clear. Each
 * of those methods runs a single statement on a fresh locked connection.
 */
using SQLite.Net;
using SQLite.Net.Interop;
using Telrotec.Domain.Interface;
using Windows.Storage;
using Telrotec.Domain.Models;

namespace Telrotec.Domain.Service
{
    public class TingArticleService : ITingArticleService
    {
        private readonly ISQLitePlatform sqLitePlatform;

        private const string DB_PATH = "TingArticle.db";

        /// <summary>
        /// Built once per instance from the app's local data folder, so every method works on the
        /// same file.
        /// </summary>
        private readonly string dbPath =
            System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, DB_PATH);

        public TingArticleService(ISQLitePlatform sqLitePlatform)
        {
            this.sqLitePlatform = sqLitePlatform;

            // Each call opens its own connection to the same file and disposes it when done; the
            // lock only serialises work on this one connection object.
            using var db = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (db.Lock())
            {
                db.CreateTable<TingArticle>();
            }
        }

        public TingArticle Get(string url)
        {
            using var db = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (db.Lock())
            {
                // Find returns the first matching row, or null when no article has this URL.
                return db.Find<TingArticle>(t => t.Url.Equals(url));
            }
        }

        public int Insert(TingArticle tingArticle)
        {
            using var db = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (db.Lock())
            {
                // A row with the same primary key is overwritten instead of causing a conflict;
                // the result is the number of rows affected.
                return db.InsertOrReplace(tingArticle);
            }
        }

        public int Clear()
        {
            using var db = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (db.Lock())
            {
                // Removes every row but keeps the table, and returns how many rows were deleted.
                return db.DeleteAll<TingArticle>();
            }
        }
    }
}
