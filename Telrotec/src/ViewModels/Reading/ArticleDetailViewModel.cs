/*
 * Shows one article chosen by ContentId and offers actions on it: commenting, favoriting, opening
 * the author's profile, editing, deleting and sharing. Load tries the article cache first and
 * falls back to Reload, which fetches from the write service and writes the cache. Both paths end
 * in LoadArticle, which strips style blocks, fills Paragraphs, sets IsMySelf and queries the
 * favorite state. The loaded fragment is shared state read by most commands, so ContentId must be
 * set before the view loads. Share posts directly when a stored token exists, and
 * ContinueWebAuthentication finishes a share after the OAuth broker returns a code.
 */
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Telrotec.Helpers;
using Telrotec.Models;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.UserProfile;
using Telrotec.ViewModels.Write;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Chat;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Email;
using Windows.System;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Calnotec.Utility.Helpers;
using Calnotec.Weibo.Social;
using Calnotec.UI.Common;
using Calnotec.UI.Utility;

namespace Telrotec.ViewModels.Reading
{
    /// <summary>
    /// Implements IWebAuthenticationContinuable, so the web authentication broker's result is
    /// handed back through ContinueWebAuthentication.
    /// </summary>
    public class ArticleDetailViewModel : ViewModelBase, IWebAuthenticationContinuable
    {
        private readonly ICommonService commonService;
        private readonly IWriteService writeService;
        private readonly ShareManager shareManager;
        /// <summary>
        /// Guards Reload: it is set before the await and cleared at the end, so a second call made
        /// while a fetch is pending returns at once.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Backing field that Favorite reads to choose between adding and deleting the favorite.
        /// </summary>
        private bool isFav;
        /// <summary>
        /// Both clients are built once in the constructor and passed to shareManager for direct
        /// posts and for exchanging an OAuth code for a token.
        /// </summary>
        private readonly SocialClientBase doubanClient;
        private readonly SocialClientBase weiboClient;
        /// <summary>
        /// The article on screen. It is null until Load or Reload supplies one, and UserProfile,
        /// Edit and Share check for that before using it.
        /// </summary>
        private Fragment fragment;
        /// <summary>
        /// Key for the cache lookup and for every service call; Load reads it, so it has to be set
        /// before the view loads.
        /// </summary>
        public String ContentId { get; set; }
        public String Title { get; set; }
        /// <summary>
        /// Raises a change notification only when the value really changes, so repeated assignments
        /// of the same value do not refresh the view.
        /// </summary>
        public bool IsFav
        {
            get { return this.isFav; }
            set
            {
                if (this.isFav != value)
                {
                    this.isFav = value;
                    this.NotifyOfPropertyChange("IsFav");
                }
            }
        }
        /// <summary>
        /// Set to true only when the logged-in user's Uid equals the article author's Uid; nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool IsMySelf { get; set; }
        /// <summary>
        /// Refilled by LoadArticle, which clears it first so that a Reload after a cache hit does
        /// not append duplicate paragraphs.
        /// </summary>
        public ObservableCollection<ArticleItem> Paragraphs { get; set; }
        public ArticleDetailViewModel(IWriteService writeService,ICommonService commonService, ShareManager shareManager)
        {
            this.writeService = writeService;
            this.commonService = commonService;
            this.shareManager = shareManager;
            this.weiboClient = new WeiboClient("YOUR_WEIBO_APP_KEY", "YOUR_WEIBO_APP_SECRET", "http://192.168.0.0");
            this.doubanClient = new DoubanClient("YOUR_DOUBAN_APP_KEY", "YOUR_DOUBAN_APP_SECRET", "http://192.168.0.0");
            this.Paragraphs = new ObservableCollection<ArticleItem>();

        }

        protected override void NavigationOnNavigatedTo(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);
            // The handler is attached to the current view's DataTransferManager while the page
            // shows. It supplies the data when the system share UI opened by the "其他" case asks
            // for it.
            var dataTransferManager = DataTransferManager.GetForCurrentView();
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
        /// Load is async void and is not awaited, so the view finishes loading before the article
        /// arrives.
        /// </summary>
        protected async override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            this.Load();
        }
        /// <summary>
        /// Cache first: the first visit misses and goes through Reload, which stores the fragment,
        /// so a later visit with the same ContentId is served from CacheManager without a network
        /// call.
        /// </summary>
        private async void Load()
        {
            this.fragment = await CacheManager.GetArticle(this.ContentId);

            if (fragment == null)
            {
                this.Reload();
            }
            else
            {
                this.LoadArticle();
            }
        }

        /// <summary>
        /// Needs a fragment with non-empty Html; otherwise only a toast with error code 1 is shown
        /// and Paragraphs keeps its old content.
        /// </summary>
        private void LoadArticle()
        {
            if (this.fragment != null && !string.IsNullOrEmpty(fragment.Html))
            {
                // The lazy pattern removes each style block whose body contains no '<'. For
                // example, "<style>p{}</style><p>a</p>" becomes "<p>a</p>". A style body that
                // contains '<' does not match and is left in place.
                var html = Regex.Replace(this.fragment.Html, "<style>[^<]+?</style>", string.Empty);

                var items = ArticleHelper.LoadHtml(html);

                this.Paragraphs.Clear();
                foreach (var item in items)
                {
                    this.Paragraphs.Add(item);
                }


                // The Uid comparison runs only for a logged-in user, whose User is then present.
                if (this.UserInfoManager.IsLog)
                {
                    if (this.fragment.UserInfo.Uid == this.UserInfoManager.User.Uid)
                    {
                        this.IsMySelf = true;
                        this.NotifyOfPropertyChange("IsMySelf");
                    }
                }
                // Async void and not awaited, so IsFav updates some time after the paragraphs
                // appear.
                this.LoadIfLikeFavInfo();
            }
            else
            {
                ToastManager.Show("发生未知错误：1");
            }
        }

        /// <summary>
        /// Public, so the view can also call it to retry a failed load.
        /// </summary>
        public async void Reload()
        {
            if (this.isLoading)
            {
                return;
            }

            this.isLoading = true;

            this.ShowIndicator("正在加载");

            var result = await this.writeService.GetArticle(this.UserInfoManager.User.Auth,this.ContentId);

            if (result.IsSuccess)
            {
                // Result 1 is treated as success; any other value shows error code 2 and leaves
                // the current fragment unchanged.
                if (result.Content.Result == 1)
                {
                   this.fragment = result.Content.Data;

                   // The cache is written before display, so the next Load for this ContentId
                   // finds the article.
                   await CacheManager.SetArticle(this.ContentId, this.fragment);
                    
                    this.LoadArticle();
                }
                else
                {
                    ToastManager.Show("发生未知错误：2");
                }
            }
            else
            {
                ToastManager.Show(result.ErrorMessage);
            }
            // Hidden and unflagged after every reply, success or not, so a later Reload can run.
            this.HideIndicator();

            this.isLoading = false;
        }

        /// <summary>
        /// Passes only ContentId; the comment page loads its own data.
        /// </summary>
        public void Comment()
        {
            this.NavigationService.UriFor<CommentViewModel>()
                .WithParam(vm => vm.ContentId, this.ContentId)
                .Navigate();
        }

        /// <summary>
        /// Runs only if CheckLog passes. When isFav is false it calls AddFav, otherwise DelFav. The
        /// toast text is picked from the old state before IsFav flips. For example, isFav false
        /// leads to AddFav, a result of 1 shows "收藏成功", and IsFav becomes true.
        /// </summary>
        public async void Favorite()
        {
            if (CheckLog())
            {
                this.ShowIndicator("正在加载");

                var result = this.isFav == false ? await this.commonService.AddFav(this.UserInfoManager.User.Auth, this.ContentId) : await this.commonService.DelFav(this.UserInfoManager.User.Auth, this.ContentId);

                if (result.IsSuccess)
                {
                    if (result.Content.Result == 1)
                    {
                        ToastManager.Show(this.isFav == true ? "取消收藏成功" : "收藏成功");
                        this.IsFav = !isFav;
                    }
                    else
                    {
                        // On a non-1 result the server's message is shown and IsFav stays as it
                        // was.
                        ToastManager.Show(result.Content.Data.Message);
                    }
                }
                else
                {
                    ToastManager.Show(result.ErrorMessage);
                }
                await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();
            }

        }

        /// <summary>
        /// Passes the author's name and id taken from the loaded fragment.
        /// </summary>
        public void UserProfile()
        {
            if (this.fragment != null)
            {
                this.NavigationService.UriFor<UserProfileViewModel>()
                .WithParam(vm => vm.NickName, this.fragment.UserInfo.Uname)
                .WithParam(vm => vm.UserId, this.fragment.UserInfo.Uid)
                .Navigate();
            }
        }

        /// <summary>
        /// Opens the article's ShareUrl with the system launcher.
        /// </summary>
        public async void Test2()
        {
            await Windows.System.Launcher.LaunchUriAsync(new Uri(this.fragment.ShareUrl));
        }

        /// <summary>
        /// Resets IsFav to false first, so a logged-out user or a failed or non-1 reply shows the
        /// article as not favorited. A Fav value of 1 means favorited.
        /// </summary>
        private async void LoadIfLikeFavInfo()
        {
            this.IsFav = false;

            if (this.UserInfoManager.IsLog)
            {
                var result = await this.commonService.GetIfLikeFav(this.UserInfoManager.User.Auth, this.ContentId);

                if (result.IsSuccess)
                {
                    if (result.Content.Result == 1)
                    {
                        this.IsFav = result.Content.Data.Fav == 1;
                    }
                }
            }
        }

        /// <summary>
        /// Hands the fragment's title and content and the same ContentId to the editor.
        /// </summary>
        public void Edit()
        {
            if (this.fragment != null)
            {
               
                this.NavigationService.UriFor<WriteEditViewModel>()
                .WithParam(vm => vm.Title, this.fragment.Title)
                .WithParam(vm => vm.Content, this.fragment.Content)
                .WithParam(vm => vm.ContentId, this.ContentId)
                .Navigate();
            }
        }

        /// <summary>
        /// On a result of 1 the server's message is shown and the page goes back. On any other
        /// result the message is shown and the page stays.
        /// </summary>
        public async void Delete()
        {
            this.ShowIndicator("正在删除");

            var result = await this.writeService.DeleteArticle(this.UserInfoManager.User.Auth, ContentId);

            if (result.IsSuccess)
            {
                if (result.Content.Result == 1)
                {
                    ToastManager.Show(result.Content.Data.Msg);

                    this.NavigationService.GoBack();
                }
                else
                {
                    ToastManager.Show(result.Content.Data.Msg);
                }
            }
            else
            {
                ToastManager.Show(result.ErrorMessage);
            }
            this.HideIndicator();
        }

        /// <summary>
        /// Fills the system share package with the fragment's title, a fixed description and the
        /// same "ShareText ShareUrl" text that Share builds.
        /// </summary>
        void dataTransferManager_DataRequested(DataTransferManager sender, DataRequestedEventArgs e)
        {
            var request = e.Request;
            request.Data.Properties.Title = this.fragment.Title;
            request.Data.Properties.Description = "分享片刻文章";
            request.Data.SetText(string.Format("{0} {1}", this.fragment.ShareText, this.fragment.ShareUrl));
        }


        /// <summary>
        /// The text is built once as ShareText, a space, then ShareUrl. A null choice from the
        /// dialog means it was dismissed and nothing happens. Otherwise the choice's string label
        /// selects the channel.
        /// </summary>
        public async void Share()
        {
            if (this.fragment != null)
            {
                var content = String.Format("{0} {1}", this.fragment.ShareText, this.fragment.ShareUrl);

                var type = await this.shareManager.ShowShareDialog();

                if (type != null)
                {
                    String s = type.ToString();

                    switch (s)
                    {
                        case "微博":
                            // A stored Weibo token lets the post go out directly; when none is
                            // returned, this case does nothing further.
                            var weiboToken = this.shareManager.GetToken("weibo");

                            if (weiboToken != null)
                            {
                                // The mask covers the network post and is removed after the result
                                // toast.
                                Calnotec.UI.Utility.PopupHelper.ShowMask("正在分享");

                                var weiboSuccess = await this.shareManager.ShareToWeibo(this.weiboClient, content, weiboToken.AccessToken);


                                ToastManager.Show(weiboSuccess ? "发布成功" : "发布失败");

                                Calnotec.UI.Utility.PopupHelper.HideMask();
                            }

                            break;
                        case "豆瓣":

                            // Same flow as the Weibo case, using the stored Douban token and the
                            // Douban client.
                            var doubanToken = this.shareManager.GetToken("douban");

                            if (doubanToken != null)
                            {
                                Calnotec.UI.Utility.PopupHelper.ShowMask("正在分享");

                                var doubanSuccess = await shareManager.ShareToDouban(this.doubanClient, content, doubanToken.AccessToken);

                                ToastManager.Show(doubanSuccess ? "发布成功" : "发布失败");

                                Calnotec.UI.Utility.PopupHelper.HideMask();
                            }

                            break;
                        case "微信朋友":

                            // The two WeChat cases make the same call and differ only in scene:
                            // Session here, TimeLine in the next case.
                            await this.shareManager.WechatShare(this.fragment.Title, this.fragment.ShareText, this.fragment.ShareUrl, "http://cdn.marketplaceimages.windowsphone.com/v8/images/3e372797-b1b0-4048-98e3-0ffb62fb6bea?imageType=ws_icon_large", WechatShareScene.Session);

                            break;
                        case "微信朋友圈":

                            await this.shareManager.WechatShare(this.fragment.Title, this.fragment.ShareText, this.fragment.ShareUrl, "http://cdn.marketplaceimages.windowsphone.com/v8/images/3e372797-b1b0-4048-98e3-0ffb62fb6bea?imageType=ws_icon_large", WechatShareScene.TimeLine);

                            break;
                        case "短信":
                            // Opens the SMS composer with the share text as its body; the user
                            // still sends it.
                            ChatMessage chatMessage = new ChatMessage();

                            chatMessage.Body = content;

                            await ChatMessageManager.ShowComposeSmsMessageAsync(chatMessage);

                            break;
                           
                        case "邮件":
                            // The article title becomes the email subject and the share text its
                            // body.
                            EmailMessage emailMessage = new EmailMessage();
                            emailMessage.Subject = this.fragment.Title;
                            emailMessage.Body = content;
                            await EmailManager.ShowComposeNewEmailAsync(emailMessage);

                            break;

                        // Only shows a toast; nothing is shared.
                        case "QQ":

                            ToastManager.Show("暂不支持");

                            break;

                        case "其他":
                            // Opens the system share sheet, which raises DataRequested on the
                            // handler attached while this page is shown.
                            DataTransferManager.ShowShareUI();
                            break;
                    }
                }
            }
            else
            {
                Calnotec.Utility.Helpers.ToastManager.Show("当前没有播放的Ting");
            }
        }

        /// <summary>
        /// Acts only when the broker reports Success. The "oauth_type" entry in the continuation
        /// data selects the provider, and the same share text as in Share is built from the
        /// fragment.
        /// </summary>
        public async void ContinueWebAuthentication(WebAuthenticationBrokerContinuationEventArgs args)
        {
            if (args.WebAuthenticationResult.ResponseStatus == Windows.Security.Authentication.Web.WebAuthenticationStatus.Success)
            {
                TokenResult token = null;


                var type = args.ContinuationData["oauth_type"].ToString();

                var content = String.Format("{0} {1}", this.fragment.ShareText, this.fragment.ShareUrl);

                PopupHelper.ShowMask("正在授权");

                switch (type)
                {
                    case "douban":
                        var doubanResponseData = args.WebAuthenticationResult.ResponseData;
                        // The lookbehind takes the text after "code=" up to the next '&' or the
                        // end. For example, "...?code=abc123&state=x" gives "abc123". With no
                        // match, no token is requested and no toast is shown.
                        var doubanMatch = Regex.Match(doubanResponseData, "(?<=code=)[^&]*");

                        if (doubanMatch.Success)
                        {
                            var code = doubanMatch.Value;

                            // Exchanges the code for a token through the Douban client, then posts
                            // the share with that token at once.
                            token = await this.shareManager.GetToken(this.doubanClient, type, code);

                            if (token != null)
                            {
                                var sharesuccess = await this.shareManager.ShareToDouban(this.doubanClient, content, token.AccessToken);

                                ToastManager.Show(sharesuccess ? "发布成功" : "发布失败");
                            }
                            else
                            {
                                ToastManager.Show("授权失败");
                            }
                        }

                        break;
                    case "weibo":
                        var responseData = args.WebAuthenticationResult.ResponseData;
                        var match = Regex.Match(responseData, "(?<=code=)[^&]*");

                        if (match.Success)
                        {
                            var code = match.Value;

                            // Same exchange through the Weibo client, followed by a Weibo post.
                            token = await this.shareManager.GetToken(this.weiboClient, type, code);

                            if (token != null)
                            {
                                var sharesuccess = await this.shareManager.ShareToWeibo(this.weiboClient, content, token.AccessToken);


                                ToastManager.Show(sharesuccess ? "发布成功" : "发布失败");
                            }
                            else
                            {
                                ToastManager.Show(string.Format("授权失败", type));
                            }
                        }
                        break;
                    case "renren":

                        break;
                }

                // Runs after the switch for every type, including ones with no case, so the mask
                // shown above is always removed.
                PopupHelper.HideMask();
            }
        }
    }
}
