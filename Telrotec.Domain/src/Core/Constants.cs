/*
 * Shared compile-time text: a client marker, the folder names for downloaded audio and its cache,
 * error messages shown to users, and the app ids, secrets, redirect address and icon address used
 * when sharing to Weibo, Douban and WeChat.
 */
namespace Telrotec.Domain.Core
{
    public class Constants
    {
        public const string Client = "1";
        #region 常量

        public const string TingDownloadFolder = "聆听片刻";
        public const string TingDownloadCacheFolder = "Cache";

        public const string NetworkError = "咦！网络出了点问题~~";
        public const string UnknownError = "发生未知错误";
        public const string JsonError = "数据解析失败";
        public const string LogError = "你还没有登陆哦";

        #region ShareConstants
        /// <summary>
        /// These are const, so each value is copied into callers at compile time. Changing one
        /// needs a rebuild of every assembly that reads it.
        /// </summary>
        public const string WeiboAppId = "YOUR_WEIBO_APP_ID";
        public const string WeiboAppSecret = "YOUR_WEIBO_APP_SECRET";
        public const string WeiboRedirectUrl = "http://192.168.0.0";

        public const string DoubanAppId = "YOUR_DOUBAN_APP_ID";
        public const string DoubanAppSecret = "YOUR_DOUBAN_APP_SECRET";
        public const string DoubanRedirectUrl = "http://192.168.0.0";

        public const string WechatAppId = "YOUR_WECHAT_APP_ID";
        public const string WechatAppSecret = "YOUR_WECHAT_APP_SECRET";

        public const string ShareIconUrl = "http://cdn.marketplaceimages.windowsphone.com/v8/images/3e372797-b1b0-4048-98e3-0ffb62fb6bea?imageType=ws_icon_large";
        #endregion

        #endregion
    }
}
