/*
 * Shows one reading album: its articles and header info, with sharing of the album's text and link
 * to several channels. On view load the article list is first filled from the local album cache,
 * then a service request replaces it and rewrites the cache. Sharing goes through a channel
 * dialog; while the page is navigated to, the system share pane is also answered with the same
 * "ShareText ShareUrl" text. After an OAuth browser sign-in, ContinueWebAuthentication exchanges
 * the returned code for a token and posts that text straight away.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Read;
using Telrotec.Domain.Service;
using Telrotec.Helpers;
using Telrotec.Models;
using Calnotec.UI.Common;
using Calnotec.UI.Utility;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;
using Calnotec.Weibo.Social;
using System;
using System.Text.RegularExpressions;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Chat;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Email;
using Caliburn.Micro;

namespace Telrotec.ViewModels.Reading
{
    /// <summary>
    /// Implementing IWebAuthenticationContinuable lets the app hand this view model the web
    /// authentication broker's result once sign-in finishes.
    /// </summary>
    public class ReadAlbumDetailViewModel : ViewModelBase, IWebAuthenticationContinuable
    {
        private readonly IReadService readService;
        private readonly ShareManager shareManager;
        /// <summary>
        /// Both social clients are created in the constructor and serve two paths: posting with a
        /// stored token from Share, and exchanging an authorization code in
        /// ContinueWebAuthentication.
        /// </summary>
        private readonly SocialClientBase doubanClient;
        private readonly SocialClientBase weiboClient;

        /// <summary>
        /// Backing field that the share handlers read directly; it stays null until the cache or
        /// the service supplies album data.
        /// </summary>
        private ReadAlbumInfo albumInfo;

        public string AlbumId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// The setter raises change notification so the bound header refreshes; both the cache path
        /// and the refresh path assign it after filling Articles.
        /// </summary>
        public ReadAlbumInfo AlbumInfo
        {
            get { return albumInfo; }
            set
            {
                albumInfo = value;
                NotifyOfPropertyChange("AlbumInfo");
            }
        }
        public ObservableCollectionExt<ReadArtileList> Articles { get; set; }

        public ReadAlbumDetailViewModel(IReadService readService, ShareManager shareManager)
        {
            this.readService = readService;
            this.shareManager = shareManager;

            weiboClient = new WeiboClient("YOUR_WEIBO_APP_KEY", "YOUR_WEIBO_APP_SECRET", "http://192.168.0.0");
            doubanClient = new DoubanClient("YOUR_DOUBAN_APP_KEY", "YOUR_DOUBAN_APP_SECRET", "http://192.168.0.0");

            this.Articles = new ObservableCollectionExt<ReadArtileList>();
        }

        protected override void NavigationOnNavigatedTo(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);
            // The share pane handler is attached while the page shows.
            DataTransferManager dataTransferManager = DataTransferManager.GetForCurrentView();
            dataTransferManager.DataRequested += dataTransferManager_DataRequested;
        }

        protected override void NavigationOnNavigatedFrom(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            // Detached whenever the page is left, so a page stacked under another does not answer
            // for the page that shows; it attaches again when it shows again.
            DataTransferManager.GetForCurrentView().DataRequested -= dataTransferManager_DataRequested;
        }

        /// <summary>
        /// Cached data is shown first so the page is not empty while the network request runs. If
        /// the cache returns null, the list stays empty until RequestAlbum succeeds.
        /// </summary>
        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            var result = await CacheManager.GetReadAlbum(this.AlbumId);
            if (result != null)
            {
                foreach (var article in result.ArticleList)
                {
                    this.Articles.Add(article);
                }
                this.AlbumInfo = result.AlbumInfo;
            }

            // RequestAlbum is async void, so it runs without being awaited and later replaces
            // whatever the cache supplied.
            this.RequestAlbum("Refresh");
        }

        /// <summary>
        /// Data is applied only when the transport call succeeds and the API's Result equals 1. On
        /// either failure a toast is shown, and the cached articles and AlbumInfo stay as they
        /// were.
        /// </summary>
        public async void RequestAlbum(string type)
        {
            ShowIndicator("正在加载");
            RequestResult<ApiResult<ReadAlbumResult>> result = await readService.GetReadAlbumDetail(this.UserInfoManager.User.Auth, AlbumId);

            if (result.IsSuccess)
            {
                if (result.Content.Result == 1)
                {
                    // The fresh album is stored before the list changes, so the next OnViewLoaded
                    // starts from this data.
                    await CacheManager.SetReadAlbum(AlbumId, result.Content.Data);
                    // Clearing first keeps the cached articles from appearing twice alongside the
                    // fresh ones.
                    this.Articles.Clear();
                    foreach (var article in result.Content.Data.ArticleList)
                    {
                        this.Articles.Add(article);
                    }
                    this.AlbumInfo = result.Content.Data.AlbumInfo;
                }
                else
                {
                    Calnotec.Utility.Helpers.ToastManager.Show("获取数据失败");
                }
            }
            else
            {
                Calnotec.Utility.Helpers.ToastManager.Show(result.ErrorMessage);
            }

            HideIndicator();
        }

        public void Nav2ReadDatail(ReadArtileList article)
        {
            // ContentId is always passed; Title is added only when non-empty, so a null or empty
            // title sends no Title parameter at all.
            var nav = NavigationService.UriFor<ArticleDetailViewModel>()
                .WithParam(vm => vm.ContentId, article.ContentId);

            if (!String.IsNullOrEmpty(article.Title))
            {
                nav = nav.WithParam(vm => vm.Title, article.Title);
            }

            nav.Navigate();
        }

        public void FollowButtonClick()
        {
            if (this.AlbumInfo != null)
            {
                ShowIndicator("加载中");
                HideIndicator();
            }
            ToastManager.Show("follow");
        }

        public void Comment()
        {
            // The comments page receives only the album id and loads its own data.
            NavigationService.UriFor<ReadAlbumCommentViewModel>()
                .WithParam(vm => vm.AlbumId, this.AlbumId)
                .Navigate();
        }

        /// <summary>
        /// Answers the system share pane with the album title, a fixed description, and the text
        /// "ShareText ShareUrl" joined by one space, e.g. "Read this u" for ShareText "Read this"
        /// and ShareUrl "u".
        /// </summary>
        private void dataTransferManager_DataRequested(DataTransferManager sender, DataRequestedEventArgs e)
        {
            var request = e.Request;
            request.Data.Properties.Title = albumInfo.Title;
            request.Data.Properties.Description = "分享片刻阅读文集";
            request.Data.SetText(String.Format("{0} {1}", albumInfo.ShareText, albumInfo.ShareUrl));
        }

        /// <summary>
        /// The dialog's result is turned into a string and compared against the channel labels. A
        /// null result means the dialog was dismissed and nothing happens; an unmatched label falls
        /// to the default case and also does nothing.
        /// </summary>
        public async void Share()
        {
            if (albumInfo != null)
            {
                // Same text format as the share pane handler, built once for every channel below.
                var text = String.Format("{0} {1}", albumInfo.ShareText, albumInfo.ShareUrl);

                object result = await shareManager.ShowShareDialog();
                if (result != null)
                {
                    switch (result.ToString())
                    {
                        case "微博":
                            // Posting happens only when a token is already stored; without one
                            // this case ends with no post and no message.
                            var weiboToken = shareManager.GetToken("weibo");
                            if (weiboToken != null)
                            {
                                // The mask covers the page during the network post and is removed
                                // after the result toast.
                                PopupHelper.ShowMask("正在分享");
                                var res = await shareManager.ShareToWeibo(weiboClient, text, weiboToken.AccessToken);
                                ToastManager.Show(res ? "发布成功" : "发布失败");
                                PopupHelper.HideMask();
                            }
                            break;
                        case "豆瓣":
                            var doubanToken = shareManager.GetToken("douban");
                            if (doubanToken != null)
                            {
                                PopupHelper.ShowMask("正在分享");
                                var res = await shareManager.ShareToDouban(doubanClient, text, doubanToken.AccessToken);
                                ToastManager.Show(res ? "发布成功" : "发布失败");
                                PopupHelper.HideMask();
                            }
                            break;
                        case "微信朋友":
                            // Both WeChat cases send the same title, text, link and icon; they
                            // differ only in the scene, Session here and TimeLine below.
                            await shareManager.WechatShare(albumInfo.Title, albumInfo.ShareText, albumInfo.ShareUrl, "http://cdn.marketplaceimages.windowsphone.com/v8/images/3e372797-b1b0-4048-98e3-0ffb62fb6bea?imageType=ws_icon_large", WechatShareScene.Session);
                            break;
                        case "微信朋友圈":
                            await shareManager.WechatShare(albumInfo.Title, albumInfo.ShareText, albumInfo.ShareUrl, "http://cdn.marketplaceimages.windowsphone.com/v8/images/3e372797-b1b0-4048-98e3-0ffb62fb6bea?imageType=ws_icon_large", WechatShareScene.TimeLine);
                            break;
                        case "短信":
                            // SMS and email open the system compose UI prefilled with the text;
                            // the user still has to send it.
                            var chatMessage = new ChatMessage();
                            chatMessage.Body = text;
                            await ChatMessageManager.ShowComposeSmsMessageAsync(chatMessage);
                            break;
                        case "邮件":
                            EmailMessage emailMessage = new EmailMessage();
                            emailMessage.Subject = albumInfo.Title;
                            emailMessage.Body = text;
                            await EmailManager.ShowComposeNewEmailAsync(emailMessage);
                            break;
                        case "QQ":
                            ToastManager.Show("暂不支持");
                            break;
                        case "其他":
                            // Opening the system share pane raises DataRequested, which is handled
                            // by this page only while its handler is attached, that is, while the
                            // page is navigated to.
                            DataTransferManager.ShowShareUI();
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                ToastManager.Show("数据加载失败");
            }
        }
        
        /// <summary>
        /// Acts only when the broker reports Success. The "oauth_type" value stored in the
        /// continuation data chooses which client exchanges the code.
        /// </summary>
        public async void ContinueWebAuthentication(WebAuthenticationBrokerContinuationEventArgs args)
        {
            if (args.WebAuthenticationResult.ResponseStatus == Windows.Security.Authentication.Web.WebAuthenticationStatus.Success)
            {
                TokenResult tokenResult = null;
                var oauthType = args.ContinuationData["oauth_type"].ToString();
                // The text is rebuilt here because the share call runs in a separate activation
                // from Share.
                var text = String.Format("{0} {1}", albumInfo.ShareText, albumInfo.ShareUrl);
                switch (oauthType)
                {
                    case "douban":
                        var url = args.WebAuthenticationResult.ResponseData;
                        // The lookbehind takes everything after "code=" up to the next "&": for a
                        // response ending "?code=abc123&state=x" the match is "abc123". With no
                        // match, this case ends silently.
                        var matchcode = Regex.Match(url, "(?<=code=)[^&]*");
                        if (matchcode.Success)
                        {
                            var code = matchcode.Value;
                            // The token returned by the exchange is used right away to post; a
                            // null token produces the authorization-failed toast.
                            tokenResult = await shareManager.GetToken(doubanClient, oauthType, code);

                            if (tokenResult != null)
                            {
                                var res = await shareManager.ShareToDouban(doubanClient, text, tokenResult.AccessToken);
                                ToastManager.Show(res ? "发布成功" : "发布失败");
                            }
                            else
                            {
                                ToastManager.Show("授权失败");
                            }
                        }
                        break;
                    case "renren":
                        break;
                    case "weibo":
                        var weiboUrl = args.WebAuthenticationResult.ResponseData;
                        var weiboMatchcode = Regex.Match(weiboUrl, "(?<=code=)[^&]*");
                        if (weiboMatchcode.Success)
                        {
                            var code = weiboMatchcode.Value;
                            // Same flow as the Douban case, using the Weibo client for both the
                            // code exchange and the post.
                            tokenResult = await shareManager.GetToken(weiboClient, oauthType, code);

                            if (tokenResult != null)
                            {
                                var res = await shareManager.ShareToWeibo(weiboClient, text, tokenResult.AccessToken);
                                ToastManager.Show(res ? "发布成功" : "发布失败");
                            }
                            else
                            {
                                ToastManager.Show("授权失败");
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
