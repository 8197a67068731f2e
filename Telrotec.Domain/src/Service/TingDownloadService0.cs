/*
 * Keeps a SQLite record of audio downloads and the two local folders they are stored in. Every
 * database method opens its own SQLiteConnectionWithLock on TingDownload.db in the app's local
 * folder, holds the connection's lock for one statement or query, and disposes the connection when
 * it returns, so no connection is shared between calls. The constructor creates the TingDownload
 * table before any other method can run, and Init must be awaited before either folder property
 * returns anything but null. Rows are looked up by row Id, ting id, guid or hash code, and the
 * completion and cleanup methods sort rows by whether State equals the Completed status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telrotec.Domain.Interface;
using Windows.Storage;
using Telrotec.Domain.Models;
using SQLite.Net.Interop;
using System.IO;
using SQLite.Net;
using Calnotec.Common.Utils;
using Windows.Networking.BackgroundTransfer;

namespace Telrotec.Domain.Service
{
    public class TingDownloadService0 : ITingDownloadService
    {
        private readonly ISQLitePlatform sqLitePlatform;
        private const string DB_PATH = "TingDownload.db";
        /// <summary>
        /// Built once per instance from the app's local folder, so every connection in this class
        /// opens the same database file.
        /// </summary>
        readonly string dbPath = Path.Combine(
               ApplicationData.Current.LocalFolder.Path,
               DB_PATH);
        /// <summary>
        /// Both folder fields stay null until Init has been awaited, and the two properties below
        /// return them unchanged.
        /// </summary>
        private StorageFolder downloadedFolder;
        private StorageFolder downloadingFolder;
        public TingDownloadService0(ISQLitePlatform sqLitePlatform)
        {
            this.sqLitePlatform = sqLitePlatform;
            // The table is created here, before any caller can reach the other methods, so later
            // inserts and queries find it in place.
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                conn.CreateTable<TingDownload>();
            }
        }
        public StorageFolder DownloadingFolder
        {
            get
            {
                return downloadingFolder;
            }
        }

        public StorageFolder DownloadedFolder
        {
            get
            {
                return downloadedFolder;
            }
        }
        /// <summary>
        /// Safe to call more than once: each folder is created only while its field is still null,
        /// and OpenIfExists reuses a folder left over from an earlier run.
        /// </summary>
        public async Task Init()
        {
            if (this.downloadedFolder == null)
            {
                this.downloadedFolder = await ApplicationData.Current.LocalFolder.CreateFolderAsync("Tings", CreationCollisionOption.OpenIfExists);
            }
            if (downloadingFolder == null)
            {
                // The cache folder is created inside the Tings folder, so downloadedFolder has to
                // be set first or this call would run on null.
                downloadingFolder = await downloadedFolder.CreateFolderAsync("TingCache", CreationCollisionOption.OpenIfExists);
            }
        }


        /// <summary>
        /// Returns the count that Insert reports; unlike InsertOrUpdateDownload, it does not check
        /// for an existing row with the same ting id.
        /// </summary>
        public int InsertDownload(TingDownload downloadInfo)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                return conn.Insert(downloadInfo);
            }
        }

        public int InsertOrUpdateDownload(TingDownload downloadInfo)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // Find returns the first row whose TingId matches, or null when there is none,
                // which picks between insert and update below.
                TingDownload download = conn.Find<TingDownload>(d => d.TingId.Equals(downloadInfo.TingId));
                if (download == null)
                {
                    return conn.Insert(downloadInfo);
                }
                else
                {
                    //update
                    download.RequestUrl = downloadInfo.RequestUrl;
                    // Only RequestUrl and State are copied onto the stored row; a new Title or
                    // Desc in downloadInfo is dropped when the row already exists.
                    download.State = downloadInfo.State;
                    return conn.Update(download);
                }
            }
        }
        /// <summary>
        /// Matches on ting_id, so every row with that ting id gets the new state; an unknown id
        /// changes nothing and returns 0.
        /// </summary>
        public int UpdateDownloadState(string tingId, BackgroundTransferStatus state)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                return conn.Execute("update ting_download set state=? where ting_id=?", new object[] {  
                    state,
                    tingId
                });
            }
        }
        /// <summary>
        /// Matches a single row by its Id. "State" and "state" name the same column here, because
        /// SQLite identifiers are not case sensitive.
        /// </summary>
        public int UpdateState(int id, BackgroundTransferStatus status)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                return conn.Execute("update ting_download set State=? where Id=?", new object[] {
                    status,
                    id
                });
            }
        }
        public int UpdateDownloadState(string tingId, BackgroundTransferStatus state, string filePath)
        {
            // The hash is computed before the connection opens, so the lock covers only the update
            // itself.
            var hashCode = MD5Helper.ComputeHash(filePath);//file path Md5 hash code
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // The file path goes into request_url and its hash into hash_code, which is the
                // value GetTingInfoByHashCode and GetTingInfosByHashCode later look rows up by.
                return conn.Execute("update ting_download set state=?, hash_code=?, request_url=? where ting_id=?", new object[] {
                    state,
                    hashCode,
                    filePath,
                    tingId
                });
            }
        }
        public int DeleteDownload(Guid guid)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                return conn.Execute("delete from ting_download where guid=?", new object[] {
                    guid
                });
            }
        }
        /// <summary>
        /// Runs the same statement as RemoveDownloadByTingId.
        /// </summary>
        public int DeleteDownload(string tingId)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                return conn.Execute("delete from ting_download where ting_id=?", new object[] {
                    tingId
                });
            }
        }
        public bool DownloadExists(string tingId)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // Any returns true as soon as one row with this ting id exists.
                return conn.Table<TingDownload>().Any(t => t.TingId.Equals(tingId));
            }
        }
        public int DeleteAllDownloads()
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // Removes every row without touching the two folders, and returns the number of
                // rows deleted.
                return conn.DeleteAll<TingDownload>();
            }
        }

        public List<TingDownloadInfo> GetUnfinishedDownloadInfos()
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // Every row whose State is not Completed, the value the completion methods write.
                // That means in-progress rows only.
                return conn.Table<TingDownload>().Where(t => t.State != (int)BackgroundTransferStatus.Completed).Select(t => new TingDownloadInfo
                {
                    TingId = t.TingId,
                    Title = t.Title,
                    HashCode = t.HashCode,
                    RequestUrl = t.RequestUrl,
                    Desc = t.Desc,
                    Guid = t.Guid,
                    State = t.State,
                    Id = t.Id
                }).ToList();
            }
        }
        public List<TingDownloadInfo> GetDownloadInfosByTingIds(List<string> tingIds)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            // Builds one placeholder for each id, so three ids give "?,?,?" and the query reads
            // "in(?,?,?)"; an empty list leaves the text as "in()".
            var sqlIn = String.Join(",", tingIds.Select(t => "?"));
            using (conn.Lock())
            {
                // The ids are passed as object values in list order, so each fills one placeholder
                // and never becomes part of the SQL text.
                return conn.Query<TingDownloadInfo>(string.Format("SELECT ting_id,title,hash_code,request_url,desc,guid,state,id FROM ting_download WHERE ting_id in({0})", sqlIn), tingIds.Cast<object>().ToArray());
            }
        }
        public List<PlayInfo> GetTingInfosByHashCode(List<string> hashCodes)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                var sqlIn = String.Join(",", hashCodes.Select(h => "?"));
                // Only request_url and ting_json are selected, so the other TingDownloadInfo
                // properties are not read from the row.
                var query = conn.Query<TingDownloadInfo>(string.Format("SELECT request_url,ting_json FROM ting_download WHERE hash_code in({0})", sqlIn), hashCodes.Cast<object>().ToArray());
                foreach (var item in query)
                {
                    // Each result's MusicUrl is overwritten with the row's request_url, which
                    // CompleteDownloaded or the three-argument UpdateDownloadState may have set to
                    // the stored location.
                    item.PlayInfo.MusicUrl = item.RequestUrl;
                }
                // One PlayInfo is returned for each matching row, in the order the query gave
                // them.
                return query.Select(d => d.PlayInfo).ToList();
            }
        }
        /// <summary>
        /// Works like GetTingInfosByHashCode, but matches rows on ting_id instead of hash_code.
        /// </summary>
        public List<PlayInfo> GetTingInfosByTingId(List<string> tingIds)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                var sqlIn = String.Join(",", tingIds.Select(t => "?"));
                // With ids "a" and "b" the SQL reads "in(?,?)" and the arguments are {"a","b"}.
                var query = conn.Query<TingDownloadInfo>(string.Format("SELECT request_url,ting_json FROM ting_download WHERE ting_id in({0})", sqlIn), tingIds.Cast<object>().ToArray());
                foreach (var item in query)
                {
                    item.PlayInfo.MusicUrl = item.RequestUrl;
                }
                return query.Select(d => d.PlayInfo).ToList();
            }
        }
        public int UpdateDownloadedInfo(List<string> hashCodes)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                var sqlIn = String.Join(",", hashCodes.Select(h => "?"));
                var sql = string.Format("UPDATE ting_download SET state=? WHERE hash_code in({0})", sqlIn);
                // The state value binds to the first "?", so it must come before the hash codes in
                // the argument array. With two hashes the arguments are {Completed, h1, h2}.
                return conn.Execute(sql, new object[] {
                    (int)BackgroundTransferStatus.Completed
                }.Concat(hashCodes.Cast<object>()).ToArray());
            }
        }
        public int UpdateDownloadedInfoByTingId(List<string> tingIds)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                var sqlIn = String.Join(",", tingIds.Select(t => "?"));
                var sql = string.Format("UPDATE ting_download SET state=? WHERE ting_id in({0})", sqlIn);
                // The state has to stay first in the arguments because it fills the "state=?"
                // placeholder that comes before the IN list.
                return conn.Execute(sql, new object[] {
                    (int)BackgroundTransferStatus.Completed
                }.Concat(tingIds.Cast<object>()).ToArray());
            }
        }
        /// <summary>
        /// Single-hash version of GetTingInfosByHashCode; it returns null when no row matches.
        /// </summary>
        public PlayInfo GetTingInfoByHashCode(string hashCode)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                var query = conn.Query<TingDownloadInfo>("SELECT request_url,ting_json FROM ting_download WHERE hash_code=?", hashCode);
                // When several rows share the hash, only the first one the query returns is used.
                var downloadInfo = query.FirstOrDefault();
                if (downloadInfo != null)
                {
                    downloadInfo.PlayInfo.MusicUrl = downloadInfo.RequestUrl;
                    return downloadInfo.PlayInfo;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Returns every row whatever its state, with all columns mapped onto TingDownloadInfo.
        /// </summary>
        public List<TingDownloadInfo> GetDownload()
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                var query = conn.Table<TingDownloadInfo>();
                return query.ToList();
            }
        }
        public int GetDownloadCount()
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // Counts all rows, finished and unfinished alike.
                return conn.Table<TingDownloadInfo>().Count();
            }
        }
        /// <summary>
        /// Marks the row Completed, the same value the batch completion methods write, and
        /// records the final url.
        /// </summary>
        public int CompleteDownloaded(int id, string url)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // Both State and request_url change in one statement, so a row never shows
                // Completed with its old url.
                return conn.Execute("update ting_download set State=?, request_url=? where Id=?", new object[] { 
                    (int)BackgroundTransferStatus.Completed,
                    url,
                    id
                });
            }
        }
        /// <summary>
        /// Deletes by primary key through the TingDownloadInfo mapping and returns the number of
        /// rows removed.
        /// </summary>
        public int RemoveDownloadById(int id)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                return conn.Delete<TingDownloadInfo>(id);
            }
        }
        public int RemoveDownloadByTingId(string tingId)
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                return conn.Execute("delete from ting_download where ting_id=?", new object[] { tingId });
            }
        }

        /// <summary>
        /// Mirrors DeleteDownloadingTingItem: that method deletes rows where State differs from
        /// Completed, and this one deletes rows where it equals it.
        /// </summary>
        public int DeleteCompleteDownloadTingItem()
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // Deletes only rows in state Completed, the value written when a download completes.
                return conn.Execute("delete from ting_download where State=?", new object[] { (int)BackgroundTransferStatus.Completed });
            }
        }
        /// <summary>
        /// Returns the number of deleted rows; a row marked complete by CompleteDownloaded,
        /// UpdateDownloadedInfo or UpdateDownloadedInfoByTingId is kept.
        /// </summary>
        public int DeleteDownloadingTingItem()
        {
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // Deletes every row not in state Completed, which means any download that has not
                // been marked complete.
                return conn.Execute("delete from ting_download where State<>?", new object[] { (int)BackgroundTransferStatus.Completed });
            }
        }
    }
}
