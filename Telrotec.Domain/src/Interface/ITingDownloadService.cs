/*
 * Declares synchronous bookkeeping for listening downloads: two StorageFolder properties, plus
 * inserts, state updates using BackgroundTransferStatus, deletes and lookups. Depending on the
 * method, records are addressed by a Guid, a string tingId, an int id or hash codes, so a caller
 * must pass the key that each method names. Most methods return an int, and the lookups return
 * TingDownloadInfo or PlayInfo values.
 */
using System;
using Windows.Storage;
using System.Collections.Generic;
using Telrotec.Domain.Models;
using Windows.Networking.BackgroundTransfer;

namespace Telrotec.Domain.Interface
{
    public interface ITingDownloadService
    {
        StorageFolder DownloadingFolder { get; }

        StorageFolder DownloadedFolder { get; }

        int InsertDownload(TingDownload downloadInfo);

        int InsertOrUpdateDownload(TingDownload downloadInfo);

        int UpdateDownloadState(string tingId, BackgroundTransferStatus state);

        /// <summary>
        /// This overload also passes a file path along with the new state.
        /// </summary>
        int UpdateDownloadState(string tingId, BackgroundTransferStatus state, string filePath);

        int DeleteDownload(Guid guid);

        int DeleteDownload(string tingId);

        bool DownloadExists(string tingId);

        int DeleteAllDownloads();

        List<TingDownloadInfo> GetUnfinishedDownloadInfos();

        List<TingDownloadInfo> GetDownloadInfosByTingIds(List<string> tingIds);

        List<PlayInfo> GetTingInfosByHashCode(List<string> hashcodes);

        List<PlayInfo> GetTingInfosByTingId(List<string> tingIds);

        int UpdateDownloadedInfo(List<string> hashcodes);

        int UpdateDownloadedInfoByTingId(List<string> tingIds);

        PlayInfo GetTingInfoByHashCode(string hashCode);

        List<TingDownloadInfo> GetDownload();
        int GetDownloadCount();
        int UpdateState(int id, BackgroundTransferStatus status);
        int CompleteDownloaded(int id, string url);
        int RemoveDownloadById(int id);
        int RemoveDownloadByTingId(string tingId);
        int DeleteCompleteDownloadTingItem();
        int DeleteDownloadingTingItem();
    }
}
