/*
 * Shows the Tings already downloaded and the downloads still in progress, and keeps both lists in
 * step with the shared downloader. On view load, the downloader is initialised first, then its
 * in-progress items are read. Each non-empty file in the download folder is turned into an id, and
 * the service looks up play info for those ids. While the page is shown, the downloader's
 * completion event moves items from the downloading list to the downloaded list. Tapping an item
 * opens the player, and the delete actions remove files, service records and list entries
 * together.
 */
using Calnotec.UI.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Windows.Storage;
using Calnotec.Common;
using Calnotec.Common.Storage;
using Calnotec.Common.Utils;
using Calnotec.Utility.Helpers;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Helpers;
using System.Collections.ObjectModel;

namespace Telrotec.ViewModels.Common
{
    public class FileExplorerViewModel : ViewModelBase
    {
        private readonly ITingDownloadService tingDownloadService;

        private readonly Downloader downloader;
       
        public ObservableCollection<TingDownloadInfo> DownloadingFiles { get; set; }

        public ObservableCollection<PlayInfo> DownloadedTings { get; set; }

        public FileExplorerViewModel(ITingDownloadService tingDownloadService, Downloader downloader)
        {
            this.tingDownloadService = tingDownloadService;
            this.downloader = downloader;
            this.DownloadingFiles = new ObservableCollection<TingDownloadInfo>();
            this.DownloadedTings=new ObservableCollection<PlayInfo>();
        }

        /// <summary>
        /// This method only appends to both collections and never clears them first. The downloader
        /// must finish Init before its Downloadings list is read further down.
        /// </summary>
        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            await downloader.Init();

            //读取已下载的文件
            IReadOnlyList<StorageFile> downloadedFiles = await tingDownloadService.DownloadedFolder.GetFilesAsync();

            var tingIds = new List<string>();
            foreach (var file in downloadedFiles)
            {
                ulong size = await StorageHelper.GetFileSize(file);
                // Zero-length files are skipped, so a file that was created but never written to
                // does not appear. The file name without its extension is used as the Ting id, so
                // "42.mp3" becomes "42".
                if (size > 0)
                {
                    tingIds.Add(Path.GetFileNameWithoutExtension(file.Name));
                }
            }

            //获取到当前已下载的所有Ting
            List<PlayInfo> tingInfos = tingDownloadService.GetTingInfosByTingId(tingIds);
            foreach (var tingInfo in tingInfos)
            {
                DownloadedTings.Add(tingInfo);
            }

            //获取正在下载的Ting
            foreach (var download in downloader.Downloadings)
            {
                DownloadingFiles.Add(download);
            }
        }

        public async void ClearDownloadTings()
        {
            if (DownloadedTings.Count>0)
            {
                var result = await MessageBox.ShowAsync("确定要删除所有的Ting吗", "提示", MessageBoxButton.OKCancel, "确定", "取消");
                // Files, records and the list are cleared only when the user presses OK. Cancel
                // leaves everything unchanged.
                if (result==MessageBoxResult.OK)
                {
                    await downloader.ClearDownload();
                    DownloadedTings.Clear();
                    ToastManager.Show("删除完成");
                }
            }
            else
            {
                ToastManager.Show("当前没有下载完成的Ting");
            }
        }

        public void DownloadedItemTapped(PlayInfo tingInfo)
        {
            // The player receives every downloaded Ting as its playlist, and the tapped item
            // becomes the one to play.
            this.NavigationService.Navigate<TingPlayerViewModel>(vm =>
            {
                foreach (var item in DownloadedTings)
                {
                    vm.Tings.Add(item);
                }
                vm.PlayInfo = tingInfo;
            });
        }

        public async void DeleteDownloadedTing(PlayInfo tingInfo)
        {
            // This turns the absolute MusicUrl into a path relative to the local folder with
            // forward slashes. For example, with a local folder of C:\L and a MusicUrl of
            // C:\L\d\5.mp3, the result is "/d/5.mp3".
            string filePath =
                tingInfo.MusicUrl.Replace(ApplicationData.Current.LocalFolder.Path, string.Empty)
                    .Replace("\\", "/");

            await StorageHelper.DeleteFileAsync(filePath);
            tingDownloadService.DeleteDownload(tingInfo.TingId);
            DownloadedTings.Remove(tingInfo);
            ToastManager.Show("删除成功");
        }

        protected override void NavigationOnNavigatedTo(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);
            // The handler is removed before it is added, so navigating to the page again does not
            // subscribe it twice.
            downloader.DownloadCompleted -= downloader_DownloadCompleted;
            downloader.DownloadCompleted += downloader_DownloadCompleted;
        }

        void downloader_DownloadCompleted(object sender, TingDownloadInfo e)
        {
            // Removal matches by the Equals of TingDownloadInfo. If nothing matches, the
            // downloading list stays the same, but the play info is still added to the downloaded
            // list.
            DownloadingFiles.Remove(e);
            DownloadedTings.Add(e.PlayInfo);
        }

        protected override void NavigationOnNavigatedFrom(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            downloader.DownloadCompleted -= downloader_DownloadCompleted;
        }
    }
}
