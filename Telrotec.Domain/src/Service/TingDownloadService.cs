/*
 * Keeps a local SQLite record of audio downloads in the ting_download table and creates the two
 * storage folders the files go into. Every public data method opens its own locked connection to
 * the same database file, runs a single statement or query, and returns the result through the
 * TaskManager built in the constructor. That TaskManager is given Init, which creates the folders;
 * the folder properties read the cached folder fields and fall back to the TaskManager while a
 * field is still null. Queries that take a list build one "?" per item, so values are always bound
 * rather than spliced into the SQL.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using SQLite.Net;
using SQLite.Net.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calnotec.Utility.Helpers;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;
using Calnotec.Common.Utils;

namespace Telrotec.Domain.Service
{
    /// <summary>
    /// Rows carry a TingId, a hash code, a request URL holding either the remote address or the
    /// local file path, a Guid, an integer Id and a BackgroundTransferStatus state; TingId is the
    /// main lookup key.
    /// </summary>
    public class TingDownloadService : ITingDownloadService
    {
        private const string DB_PATH = "TingDownload.db";
        private readonly TaskManager task;
        private readonly ISQLitePlatform sqLitePlatform;
        /// <summary>
        /// The database file sits directly in the app's local folder, so every connection in this
        /// class opens the same file.
        /// </summary>
        private readonly string dbPath = System.IO.Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, DB_PATH);

        /// <summary>
        /// Both folder fields start as null and are filled only by Init.
        /// </summary>
        private Windows.Storage.StorageFolder downloadedFolder;
        private Windows.Storage.StorageFolder downloadingFolder;

        public TingDownloadService(ISQLitePlatform sqLitePlatform)
        {
            this.sqLitePlatform = sqLitePlatform;
            // The second argument makes sqlite-net store DateTime values as ticks; every
            // connection in the class passes the same value so dates are read back the same way.
            using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
            using (conn.Lock())
            {
                // CreateTable runs on every construction; sqlite-net creates the table only if it
                // is missing, so existing rows survive.
                conn.CreateTable<TingDownload>();
            }
            // Init is passed to the TaskManager, not awaited here, so the constructor returns
            // before the folders exist.
            task = new TaskManager(async () => { await Init(); });
        }

        public StorageFolder DownloadingFolder
        {
            get
            {
                if (downloadingFolder == null)
                {
                    // While the field is null, the value returned is whatever the TaskManager
                    // yields for a read of the field inside its task.
                    return task.AddTask(() => { return downloadingFolder; });
                }
                return downloadingFolder;
            }
        }

        public StorageFolder DownloadedFolder
        {
            get
            {
                if (downloadedFolder == null)
                {
                    return task.AddTask(() => { return downloadedFolder; });
                }
                return downloadedFolder;
            }
        }

        /// <summary>
        /// The order matters: the downloading folder is created inside the downloaded folder, so
        /// "Tings" must exist first. The null checks make a repeat call skip folders that are
        /// already set, and OpenIfExists reuses folders left by earlier runs instead of failing.
        /// </summary>
        private async Task Init()
        {
            if (downloadedFolder == null)
            {
                downloadedFolder = await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFolderAsync("Tings", CreationCollisionOption.OpenIfExists);
            }
            if (downloadingFolder == null)
            {
                downloadingFolder = await downloadedFolder.CreateFolderAsync("TingCache", CreationCollisionOption.OpenIfExists);
            }
        }

        /// <summary>
        /// 插入一条记录
        /// </summary>
        /// <param name="downloadInfo"></param>
        /// <returns></returns>
        public int InsertDownload(TingDownload downloadInfo)
        {
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Insert(downloadInfo);
                }
            });
        }

        /// <summary>
        /// Matches on TingId. When a row exists, only RequestUrl and State are copied from the
        /// argument; every other field of downloadInfo is ignored and the stored row keeps its own
        /// Id, Guid and hash. The return value is the affected row count from Insert or Update.
        /// </summary>
        public int InsertOrUpdateDownload(TingDownload downloadInfo)
        {
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    // Find returns the first matching row or null, so with duplicate TingIds only
                    // one row is updated.
                    var d = conn.Find<TingDownload>(x => x.TingId.Equals(downloadInfo.TingId));
                    if (d == null)
                    {
                        return conn.Insert(downloadInfo);
                    }
                    else
                    {
                        d.RequestUrl = downloadInfo.RequestUrl;
                        d.State = downloadInfo.State;
                        return conn.Update(d);
                    }
                }

            });

        }

        /// <summary>
        /// Returns the number of rows changed, which is 0 when no row has that TingId and more than
        /// 1 if the TingId occurs twice.
        /// </summary>
        public int UpdateDownloadState(string tingId, BackgroundTransferStatus state)
        {
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("update ting_download set state=? where ting_id=?", state, tingId);
                }
            });
        }

        /// <summary>
        /// Unlike the TingId overload, this targets one row by its integer primary key.
        /// </summary>
        public int UpdateState(int id, BackgroundTransferStatus status)
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("update ting_download set State=? where Id=?", status, id);
                }
            });
        }

        /// <summary>
        /// Records a finished file: state, the MD5Helper result for filePath, and filePath itself
        /// replace the row's state, hash_code and request_url. The hash is computed before the
        /// connection opens, so the database lock is not held while hashing.
        /// </summary>
        public int UpdateDownloadState(string tingId, BackgroundTransferStatus state, string filePath)
        {
            return task.AddTask(() =>
            {
                var md5 = MD5Helper.ComputeHash(filePath);
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("update ting_download set state=?, hash_code=?, request_url=? where ting_id=?", state, md5, filePath, tingId);
                }
            });
        }
        /// <summary>
        /// 按GUID删除一条记录
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public int DeleteDownload(Guid guid)
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("delete from ting_download where guid=?", guid);
                }
            });
        }

        /// <summary>
        /// Issues the same statement as RemoveDownloadByTingId.
        /// </summary>
        public int DeleteDownload(string tingId)
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("delete from ting_download where ting_id=?", tingId);
                }
            });
        }

        /// <summary>
        /// 判断TingId是否已经存在
        /// </summary>
        /// <returns></returns>
        public bool DownloadExists(string tingId)
        {
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    // sqlite-net turns the predicate into a WHERE clause, so the check runs in
                    // SQLite rather than loading every row.
                    return conn.Table<TingDownload>().Any(t => t.TingId.Equals(tingId));
                }
            });
        }

        /// <summary>
        /// 删除所有TingDownload
        /// </summary>
        /// <returns></returns>
        public int DeleteAllDownloads()
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.DeleteAll<TingDownload>();
                }
            });
        }



        /// <summary>
        /// Returns an empty list when every row is Completed or the table is empty; the projection
        /// copies each column into a new TingDownloadInfo.
        /// </summary>
        public List<TingDownloadInfo> GetUnfinishedDownloadInfos()
        {
            return  task.AddTask(() =>
            {                
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    // Rows whose State is Completed are left out; every other state is returned.
                    return (from t in conn.Table<TingDownload>()
                            where t.State != (int)BackgroundTransferStatus.Completed
                            select new TingDownloadInfo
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
            });
        }

        public List<TingDownloadInfo> GetDownloadInfosByTingIds(List<string> tingIds)
        {
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    // One placeholder per id, so ["a","b","c"] gives "?,?,?" and the SQL ends in
                    // "in(?,?,?)". The id list is passed as the bound arguments in the same order.
                    // A null list throws from Select, and an empty list gives "in()", which SQLite
                    // accepts as matching no rows.
                    var placeholders = string.Join(",", tingIds.Select(x => "?"));
                    // Only the listed columns are read; the column names must map onto
                    // TingDownloadInfo properties for the values to be filled in.
                    return conn.Query<TingDownloadInfo>(
                        $"SELECT ting_id,title,hash_code,request_url,desc,guid,state,id FROM ting_download WHERE ting_id in({placeholders})",
                        tingIds.Cast<object>().ToArray());
                }
            });
        }

        /// <summary>
        /// 根据md5获取在线收听音乐节点
        /// </summary>
        /// <param name="hashCodes"></param>
        /// <returns></returns>
        public List<PlayInfo> GetTingInfosByHashCode(List<string> hashCodes)
        {
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    var placeholders = string.Join(",", hashCodes.Select(x => "?"));
                    // Only request_url and ting_json are selected, so every other field of each
                    // TingDownloadInfo stays at its default value.
                    var list = conn.Query<TingDownloadInfo>($"SELECT request_url,ting_json FROM ting_download WHERE hash_code in({placeholders})",
                        hashCodes.Cast<object>().ToArray());
                    foreach (var item in list)
                    {
                        // The URL is copied into PlayInfo before the PlayInfo objects are
                        // projected out, because the returned list holds only PlayInfo and carries
                        // no other column.
                        item.PlayInfo.MusicUrl = item.RequestUrl;
                    }
                    return
                        list.Select(d => d.PlayInfo).ToList();
                }
            });
        }

        /// <summary>
        /// 根据TingId获取在线收听音乐节点
        /// </summary>
        /// <param name="tingIds"></param>
        /// <returns></returns>
        public List<PlayInfo> GetTingInfosByTingId(List<string> tingIds)
        {
            // Works the same way as GetTingInfosByHashCode, except that rows are matched on
            // ting_id.
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    var placeholders = string.Join(",", tingIds.Select(x => "?"));
                    var list = conn.Query<TingDownloadInfo>($"SELECT request_url,ting_json FROM ting_download WHERE ting_id in({placeholders})",
                        tingIds.Cast<object>().ToArray());
                    foreach (var item in list)
                    {
                        item.PlayInfo.MusicUrl = item.RequestUrl;
                    }
                    return
                        list.Select(d => d.PlayInfo).ToList();
                }
            });
        }


        /// <summary>
        /// 更新本地已存在的记录为已下载
        /// </summary>
        /// <param name="hashCodes"></param>
        /// <returns></returns>
        public int UpdateDownloadedInfo(List<string> hashCodes)
        {
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    // Argument order must follow the placeholders: the state value comes first,
                    // then the hashes. For hashes ["h1","h2"], args is [Completed, "h1", "h2"] for
                    // "state=? WHERE hash_code in(?,?)".
                    var placeholders = string.Join(",", hashCodes.Select(x => "?"));
                    // The status is the only non-list value, so it is prepended to the hash list
                    // to fill the first "?" in the SQL.
                    var args = new object[] { BackgroundTransferStatus.Completed }.Concat(hashCodes.Cast<object>()).ToArray();
                    return conn.Execute($"UPDATE ting_download SET state=? WHERE hash_code in({placeholders})",
                        args);
                }
            });
        }


        /// <summary>
        /// 更新本地已存在的记录为已下载
        /// </summary>
        /// <param name="tingIds"></param>
        /// <returns></returns>
        public int UpdateDownloadedInfoByTingId(List<string> tingIds)
        {
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    var placeholders = string.Join(",", tingIds.Select(x => "?"));
                    // Same layout as UpdateDownloadedInfo: Completed fills the first "?", and the
                    // ids fill the IN list in order.
                    var args = new object[] { BackgroundTransferStatus.Completed }.Concat(tingIds.Cast<object>()).ToArray();
                    return conn.Execute($"UPDATE ting_download SET state=? WHERE ting_id in({placeholders})",
                        args);
                }
            });
        }

        /// <summary>
        /// 获取声音对象主节点
        /// </summary>
        /// <param name="hashCode"></param>
        /// <returns></returns>
        public PlayInfo GetTingInfoByHashCode(string hashCode)
        {
            // When several rows share the hash, only the first row SQLite returns is used; null is
            // returned when none match.
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    var list = conn.Query<TingDownloadInfo>("SELECT request_url,ting_json FROM ting_download WHERE hash_code=?", hashCode);
                    var download = list.FirstOrDefault();
                    if (download != null)
                    {
                        download.PlayInfo.MusicUrl = download.RequestUrl;
                        return download.PlayInfo;
                    }
                    return null;
                }
            });
        }

        /// <summary>
        /// 获取所有下载记录TingDownloadInfo作为ItemSource显示
        /// </summary>
        /// <returns></returns>
        public List<TingDownloadInfo> GetDownload()
        {
            // Maps rows through TingDownloadInfo rather than TingDownload, so the result can be
            // bound directly to a list.
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    // This reads every row with no state filter, unlike
                    // GetUnfinishedDownloadInfos.
                    return conn.Table<TingDownloadInfo>().ToList();
                }
            });
        }

        /// <summary>
        /// 获取下载数量
        /// </summary>
        /// <returns></returns>
        public int GetDownloadCount()
        {
            // Counts every row no matter what its state is.
            return task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Table<TingDownloadInfo>().Count();
                }
            });
        }



        /// <summary>
        /// 下载完成，更新状态及下载文件路径
        /// </summary>
        /// <param name="id"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public int CompleteDownloaded(int id, string url)
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("update ting_download set State=?, request_url=? where Id=?", BackgroundTransferStatus.Completed, url, id);
                }
            });
        }

        /// <summary>
        /// 按Id删除一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int RemoveDownloadById(int id)
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    // Deletes by primary key through sqlite-net and returns the number of rows
                    // removed, which is 0 if the Id is unknown.
                    return conn.Delete<TingDownloadInfo>(id);
                }
            });
        }


        /// <summary>
        /// 按TingId删除一条记录
        /// </summary>
        /// <param name="tingId"></param>
        /// <returns></returns>
        public int RemoveDownloadByTingId(string tingId)
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("delete from ting_download where ting_id=?", tingId);
                }
            });
        }

        /// <summary>
        /// 删除所有下载完成的TingDownload
        /// </summary>
        /// <returns></returns>
        public int DeleteCompleteDownloadTingItem()
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("delete from ting_download where State=?", BackgroundTransferStatus.Completed);
                }
            });
        }

        /// <summary>
        /// Removes every row that is not Completed, including paused, errored and cancelled
        /// downloads, and returns how many were deleted.
        /// </summary>
        public int DeleteDownloadingTingItem()
        {
            return this.task.AddTask(() =>
            {
                using var conn = new SQLiteConnectionWithLock(sqLitePlatform, new SQLiteConnectionString(dbPath, true));
                using (conn.Lock())
                {
                    return conn.Execute("delete from ting_download where State<>?", BackgroundTransferStatus.Completed);
                }
            });
        }
    }
}
