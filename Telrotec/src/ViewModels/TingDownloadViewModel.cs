/*
 * Loads this device's downloaded and unfinished tings when the view opens. Ids come from the file
 * names in the service's downloaded folder and fill DownloadedTings. Unfinished records with an
 * http or https URL fill DownloadingTings. A record whose URL matches a transfer the system still
 * holds is reattached to that transfer; any other record starts a new download into the
 * downloading folder. Each handler waits for its transfer to end, moves a completed file into the
 * downloaded folder, saves the state and moves the item from one list to the other. Progress
 * callbacks keep each record's status and byte counts current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Networking.BackgroundTransfer;
using Windows.Networking.Connectivity;
using Windows.Storage;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.Common.Utils;
using Calnotec.UI.Extensions;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels
{
    public class TingDownloadViewModel : ViewModelBase
    {
        private readonly ITingDownloadService tingDownloadService;

        public ObservableCollection<PlayInfo> DownloadedTings { get; set; }

        public ObservableCollection<TingDownloadInfo> DownloadingTings { get; set; }


        public TingDownloadViewModel(ITingDownloadService tingDownloadService)
        {
            this.tingDownloadService = tingDownloadService;
            DownloadedTings=new ObservableCollection<PlayInfo>();
            DownloadingTings=new ObservableCollection<TingDownloadInfo>();
        }

        /// <summary>
        /// OnViewLoaded is async void, so the view finishes loading at the first await and both
        /// lists fill in afterwards.
        /// </summary>
        protected async override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            var files = await tingDownloadService.DownloadedFolder.GetFilesAsync();
            // For example, a file named 1234.mp3 gives the ting id "1234". This works only if the
            // files were saved under their ting id, as HandleDownloadAsync does.
            var tingIds = files.Select(f => Path.GetFileNameWithoutExtension(f.Path)).ToList();

            var tingInfos = tingDownloadService.GetTingInfosByTingId(tingIds);
            tingDownloadService.UpdateDownloadedInfoByTingId(tingIds); //更新当前数据

            foreach (var tingInfo in tingInfos)
            {
                DownloadedTings.Add(tingInfo);
            }

            var tingDownloadInfos = tingDownloadService.GetUnfinishedDownloadInfos();
            foreach (var tingDownloadInfo in tingDownloadInfos)
            {
                if (tingDownloadInfo.RequestUrl.ToLower().StartsWith("http://") || tingDownloadInfo.RequestUrl.ToLower().StartsWith("https://"))
                {
                    DownloadingTings.Add(tingDownloadInfo);
                }
            }

            var downloads = await BackgroundDownloader.GetCurrentDownloadsAsync(); //首先获取正在下载的下载

            foreach (var tingDownloadInfo in tingDownloadInfos)
            {
                //绑定下载对象
                var d = downloads.FirstOrDefault(op => op.RequestedUri.OriginalString.Equals(tingDownloadInfo.RequestUrl));
                // The match is an exact, case-sensitive comparison of the original URI string with
                // RequestUrl. Records with no match keep a null DownloadOperation.
                if (d != null)
                {
                    tingDownloadInfo.DownloadOperation = d;
                }
            }

            // A null operation means a fresh download (isStart true), and a bound one is
            // reattached. All handlers run at once, and each one catches its own exceptions.
            var tasks = DownloadingTings.Select(d => HandleDownloadAsync(d, d.DownloadOperation==null)).ToList();
            await Task.WhenAll(tasks);
        }



        private async Task HandleDownloadAsync(TingDownloadInfo download,bool isStart)
        {
            // Progress<T> captures the synchronization context at construction, so
            // DownloadProgress runs on the view's context and can change the bound collections.
            var progress = new Progress<DownloadOperation>(DownloadProgress);

            try
            {
                if (isStart) //如果不是续传则首次下载
                {
                    // The file takes the ting id plus the extension of the URL path, the name by
                    // which the downloaded folder is read back when the view loads.
                    var fileName = $"{download.TingId}{Path.GetExtension(download.RequestUrl)}";
                    // ReplaceExisting overwrites any partial file left by an earlier attempt with
                    // the same name.
                    var file = await tingDownloadService.DownloadingFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);

                    var downloader = new BackgroundDownloader();
                    download.DownloadOperation = downloader.CreateDownload(new Uri(download.RequestUrl), file);

                    // 开始下载，并监视进度done
                    await download.DownloadOperation.StartAsync().AsTask(download.CancelToken.Token, progress);
                }
                else
                {
                    // 继续下载
                    await download.DownloadOperation.AttachAsync().AsTask(download.CancelToken.Token, progress);
                }

                var responseInfo = download.DownloadOperation.GetResponseInformation();

                // The status is read after the transfer task ends. Only Completed moves the file;
                // any other final status is just saved.
                if (download.DownloadOperation.Progress.Status == BackgroundTransferStatus.Completed)
                {
                    var fileName = download.DownloadOperation.ResultFile.Name;

                    // Creating the target and then moving over it keeps the same file name in the
                    // downloaded folder. The next view load parses its id from that name.
                    var resultFile = await tingDownloadService.DownloadedFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                    await download.DownloadOperation.ResultFile.MoveAndReplaceAsync(resultFile);

                    tingDownloadService.UpdateDownloadState(download.TingId, download.DownloadOperation.Progress.Status,resultFile.Path);
                    DownloadingTings.Remove(download);

                    // The list item is looked up by the hash MD5Helper.ComputeHash returns for the
                    // new path. If nothing matches, the file is kept but not listed until the next
                    // load.
                    PlayInfo tingInfo = tingDownloadService.GetTingInfoByHashCode(MD5Helper.ComputeHash(resultFile.Path));

                    if (tingInfo != null)
                    {
                        DownloadedTings.Add(tingInfo);
                    }
                }
                else
                {
                    tingDownloadService.UpdateDownloadState(download.TingId, download.DownloadOperation.Progress.Status);
                }

            }
            catch (TaskCanceledException)
            {
                // Cancelling CancelToken lands here, and the stored record is deleted by its Guid.
                tingDownloadService.DeleteDownload(download.Guid);
            }
            catch (Exception)
            {
                // Any other failure only saves the current status of a transfer that was created;
                // the record stays and is retried the next time the view loads.
                if (download.DownloadOperation != null)
                {
                    tingDownloadService.UpdateDownloadState(download.TingId, download.DownloadOperation.Progress.Status);
                }
            }
        }

        /// <summary>
        /// Finds the record by operation Guid. A report for an operation no longer in
        /// DownloadingTings, such as one just cancelled, is ignored.
        /// </summary>
        private void DownloadProgress(DownloadOperation operation)
        {
            var tingDownloadInfo = DownloadingTings.FirstOrDefault(d=>d.DownloadOperation !=null && d.DownloadOperation.Guid.Equals(operation.Guid));

            if (tingDownloadInfo == null)
            {
                return;
            }

            // The store is written only when the status changes, so reports that change only the
            // byte counts do not touch it.
            if (tingDownloadInfo.Status != operation.Progress.Status)
            {
                tingDownloadInfo.Status = operation.Progress.Status; //防止重复
                tingDownloadService.UpdateState(tingDownloadInfo.Id, tingDownloadInfo.DownloadOperation.Progress.Status);
            }

            tingDownloadInfo.TotalBytes = operation.Progress.TotalBytesToReceive;
            tingDownloadInfo.ReceiveBytes = operation.Progress.BytesReceived;
        }

        /// <summary>
        /// Gives the player every downloaded item as its list and the tapped item as the one to
        /// play.
        /// </summary>
        public void DownloadedItemTapped(PlayInfo tingInfo)
        {
            NavigationService.Navigate<TingPlayerViewModel>(vm => {
                foreach (var info in DownloadedTings)
                {
                    vm.Tings.Add(info);
                }
                vm.PlayInfo = tingInfo;
            });
        }

        public void PauseDownload(TingDownloadInfo downloadInfo)
        {
            ToastManager.Show("pause");
        }
        public void DeleteTing(PlayInfo tingInfo)
        {
            // This removes the stored record by ting id and drops the item from the list.
            tingDownloadService.DeleteDownload(tingInfo.TingId);
            DownloadedTings.Remove(tingInfo);
        }

        /// <summary>
        /// Removing the item at once stops its progress reports from matching. The handler still
        /// awaiting the transfer deletes the stored record when the token is cancelled.
        /// </summary>
        public void CancelDownload(TingDownloadInfo downloadInfo)
        {
            downloadInfo.Cancel();
            DownloadingTings.Remove(downloadInfo);
        }
    }
}
