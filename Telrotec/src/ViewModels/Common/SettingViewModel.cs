using Caliburn.Micro;
#if DEBUG
#else
using Microsoft.Advertising.Mobile.UI;
#endif
using Telrotec.ViewModels.Reading;
using Calnotec.Utility.Helpers;
using Windows.ApplicationModel;
using Windows.UI.ViewManagement;
using System;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Windows.Storage;
using Windows.System.Threading;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;
using Windows.Storage.Search;
using Telrotec.Controls;
using Calnotec.Common.Storage;
using Calnotec.Common.Utils;

namespace Telrotec.ViewModels.Common
{
    /// <summary>
    /// 设置ViewModel
    /// </summary>
    public class SettingViewModel : ViewModelBase
    {
        #region Public Property

        /// <summary>
        /// 缓存大小
        /// </summary>
        private string cacheSize;
        /// <summary>
        /// 缓存大小
        /// </summary>
        public string CacheSize
        {
            get { return cacheSize; }
            set
            {
                cacheSize = value;
                this.NotifyOfPropertyChange(() => this.CacheSize);
            }
        }

        private string imageCacheSize;
        public string ImageCacheSize
        {
            get { return imageCacheSize; }
            set
            {
                imageCacheSize = value;
                this.NotifyOfPropertyChange(() => this.ImageCacheSize);
            }
        }

        #endregion // Public Property

        #region Constructor

        /// <summary>
        /// 初始化一个ViewModel
        /// </summary>
        public SettingViewModel()
        {
            CacheSize = "正在计算...";
            ImageCacheSize = "正在计算...";
        }

        #endregion // Constructor

        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            var versionInfo = new Windows.Security.ExchangeActiveSyncProvisioning.EasClientDeviceInformation();
            string version = versionInfo.OperatingSystem;

            var cacheFolder = await StorageHelper.LocalCacheFolder.CreateFolderAsync("cachedata", CreationCollisionOption.OpenIfExists);
            ulong cacheSizeNumber = await StorageHelper.GetFolderSize(cacheFolder);
            CacheSize = StorageHelper.GetSizeString(cacheSizeNumber);

            ulong imageCacheSizeNumber = await StorageHelper.GetFolderSize(await StorageHelper.LocalCacheFolder.CreateFolderAsync("cache_image", CreationCollisionOption.OpenIfExists));
            ImageCacheSize = StorageHelper.GetSizeString(imageCacheSizeNumber);
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public async void ClearCache()
        {
            if (CacheSize.Equals("正在计算..."))
            {
                ToastManager.Show("正在计算，请稍后再试");
                return;
            }
            var answer = await MessageBox.ShowAsync("清理缓存之后，您将无法在离线模式下查看，确定要清理吗", "提示", MessageBoxButton.OKCancel, "确定", "取消");
            if (answer == MessageBoxResult.OK)
            {
                ShowIndicator("正在清理缓存");
                var cacheFolder = await StorageHelper.LocalCacheFolder.CreateFolderAsync("cachedata", CreationCollisionOption.OpenIfExists);
                await StorageHelper.DeleteFolderAsync(cacheFolder);
                ToastManager.Show("清理完成");
                CacheSize = "正在计算...";

                var cacheSizeNumber = await StorageHelper.GetFolderSize(cacheFolder);
                CacheSize = StorageHelper.GetSizeString(cacheSizeNumber);
                HideIndicator();

            }
        }

        /// <summary>
        /// 清除图片缓存
        /// </summary>
        public async void ClearImageCache()
        {
            if (ImageCacheSize.Equals("正在计算..."))
            {
                ToastManager.Show("正在计算，请稍后再试");
                return;
            }
            var answer = await MessageBox.ShowAsync("清理缓存之后，您将无法在离线模式下查看图片，确定要清理吗", "提示", MessageBoxButton.OKCancel, "确定", "取消");
            if (answer == MessageBoxResult.OK)
            {
                ShowIndicator("正在清理缓存");
                var cacheFolder = await StorageHelper.LocalCacheFolder.CreateFolderAsync("cache_image", CreationCollisionOption.OpenIfExists);
                await StorageHelper.DeleteFolderAsync(cacheFolder);
                ToastManager.Show("清理完成");
                ImageCacheSize = "正在计算...";

                var imageCacheSizeNumber = await StorageHelper.GetFolderSize(cacheFolder);
                ImageCacheSize = StorageHelper.GetSizeString(imageCacheSizeNumber);
                HideIndicator();

            }
        }

        /// <summary>
        /// 显示文章详情
        /// </summary>
        public void ShowArticleDetail()
        {
            NavigationService.UriFor<ArticleDetailViewModel>()
                .WithParam(vm => vm.ContentId, "54917b108ead0ec610000098")
                .WithParam(vm => vm.Title, "多么庆幸 这么晚才遇见你")
                .Navigate();
        }
    }
}
