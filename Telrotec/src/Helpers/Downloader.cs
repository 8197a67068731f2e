using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Windows.Foundation;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;

namespace Telrotec.Helpers
{
    /// <summary>
    /// Downloads tings in the background into the downloads folder, one file named by its ting id,
    /// keeping a record of each in the download store.
    /// </summary>
    public class Downloader
    {
        private readonly ITingDownloadService tingDownloadService;
        private readonly List<TingDownloadInfo> downloadings = new List<TingDownloadInfo>();
        private bool isInitialized;

        public Downloader(ITingDownloadService tingDownloadService)
        {
            this.tingDownloadService = tingDownloadService;
        }

        public event EventHandler<TingDownloadInfo> DownloadCompleted;

        /// <summary>
        /// The downloads still running.
        /// </summary>
        public IEnumerable<TingDownloadInfo> Downloadings
        {
            get { return downloadings; }
        }

        /// <summary>
        /// Once: takes up again the downloads the system still runs for this app and this run does not follow yet.
        /// </summary>
        public async Task Init()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            var operations = await BackgroundDownloader.GetCurrentDownloadsAsync();
            foreach (var info in tingDownloadService.GetUnfinishedDownloadInfos().Where(d => downloadings.All(f => f.Guid != d.Guid)))
            {
                info.DownloadOperation = operations.FirstOrDefault(o => o.Guid == info.Guid);
                if (info.DownloadOperation != null)
                {
                    Follow(info, info.DownloadOperation.AttachAsync());
                }
            }
        }

        /// <summary>
        /// Starts the download of a ting; the text says what happened, for a toast.
        /// </summary>
        public async Task<string> Download(PlayInfo playInfo)
        {
            if (tingDownloadService.DownloadExists(playInfo.TingId))
            {
                return "已经在下载列表中了";
            }
            var fileName = playInfo.TingId + Path.GetExtension(new Uri(playInfo.MusicUrl).AbsolutePath);
            var file = await tingDownloadService.DownloadingFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
            var operation = new BackgroundDownloader().CreateDownload(new Uri(playInfo.MusicUrl), file);
            var info = new TingDownloadInfo
            {
                TingId = playInfo.TingId,
                Title = playInfo.Title,
                RequestUrl = playInfo.MusicUrl,
                Guid = operation.Guid,
                State = (int)BackgroundTransferStatus.Running,
                TingJson = JsonConvert.SerializeObject(playInfo),
                DownloadOperation = operation
            };
            tingDownloadService.InsertDownload(info);
            Follow(info, operation.StartAsync());
            return "已加入下载队列";
        }

        /// <summary>
        /// Deletes every downloaded ting, its file and its record.
        /// </summary>
        public async Task ClearDownload()
        {
            foreach (var file in await tingDownloadService.DownloadedFolder.GetFilesAsync())
            {
                await file.DeleteAsync();
            }
            tingDownloadService.DeleteCompleteDownloadTingItem();
        }

        private async void Follow(TingDownloadInfo info, IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> transfer)
        {
            downloadings.Add(info);
            try
            {
                await transfer.AsTask(info.CancelToken.Token, new Progress<DownloadOperation>(operation =>
                {
                    info.Status = operation.Progress.Status;
                    info.TotalBytes = operation.Progress.TotalBytesToReceive;
                    info.ReceiveBytes = operation.Progress.BytesReceived;
                }));
                var downloaded = await tingDownloadService.DownloadedFolder.CreateFileAsync(info.DownloadOperation.ResultFile.Name, CreationCollisionOption.ReplaceExisting);
                await info.DownloadOperation.ResultFile.MoveAndReplaceAsync(downloaded);
                tingDownloadService.UpdateDownloadState(info.TingId, BackgroundTransferStatus.Completed, downloaded.Path);
                info.PlayInfo.MusicUrl = downloaded.Path;
                downloadings.Remove(info);
                DownloadCompleted?.Invoke(this, info);
            }
            catch (Exception)
            {
                // A failed or cancelled download keeps its record with the state it ended in.
                downloadings.Remove(info);
                tingDownloadService.UpdateDownloadState(info.TingId, info.DownloadOperation.Progress.Status);
            }
        }
    }
}
