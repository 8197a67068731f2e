/*
 * Drives a player page that plays a list of ting items through a shared audio player, shows the
 * text of the current item, and lets a logged-in user favourite, recommend, share and download
 * items. On load it either hands its own Tings list to the player and saves it through
 * TingPlayerInfoManager, or restores the saved list and starts playback from that. The player's
 * TingChanged event is handled on the page dispatcher and selects the matching PlayInfo; setting
 * PlayInfo loads and parses the article, and the like and fav flags are fetched after it. Arriving
 * on the page resumes the player and attaches the share handler, and leaving suspends the player
 * and detaches it. Sharing posts directly when a stored token exists, and
 * ContinueWebAuthentication posts after a web login returns.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calnotec.Utility.Extensions;
using Telrotec.Domain.Service;
using Telrotec.Helpers;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Service;
using Telrotec.Domain.Models;
using Telrotec.Models;
using Windows.ApplicationModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using Windows.UI.ViewManagement;
using Calnotec.Utility.Helpers;
using Calnotec.Weibo.Social;
using System.Text.RegularExpressions;
using Windows.Security.Authentication.Web;
using Windows.ApplicationModel.Activation;
using Calnotec.Common.Utils;
using Windows.UI.Popups;
using Windows.ApplicationModel.DataTransfer;
using Windows.UI.Core;
using Windows.ApplicationModel.Chat;
using Windows.ApplicationModel.Email;
using Windows.Media.Playback;

namespace Telrotec.ViewModels
{
    /// <summary>
    /// Beyond the base view model, it receives web authentication results through
    /// ContinueWebAuthentication and resume and suspend calls through OnResume and OnSuspend.
    /// </summary>
    public class TingPlayerViewModel:ViewModelBase,Calnotec.UI.Common.IWebAuthenticationContinuable,Calnotec.UI.Common.IResumeContinuable,Calnotec.UI.Common.ISuspendHandler
    {
        /// <summary>
        /// Holds the play list kept between launches; Load must run before PlayInfos is read, and
        /// Save after PlayInfos is assigned.
        /// </summary>
        private readonly TingPlayerInfoManager tingPlayerInfoManager;
        private readonly Telrotec.Helpers.AudioPlayer audioPlayer;
        private readonly ICommonService commonService;
        private readonly ITingArticleService tingArticleService;
        private readonly ITingDownloadService tingDownloadService;
        private readonly ShareManager shareManager;
        /// <summary>
        /// URL of the last article load that was started; together with Paragraphs.IsLoading it
        /// stops a second load of the same URL while the first is still running.
        /// </summary>
        private string webUrl;
        private Downloader downloader;
  
        private readonly SocialClientBase doubanClient;
        private readonly SocialClientBase weiboClient;



        /// <summary>
        /// The selected item, null until one is chosen; the article text, the like and fav query
        /// and every share path read from it.
        /// </summary>
        private PlayInfo playInfo;
        private bool isFav;
        private bool isLike;

        public TingPlayerViewModel(Helpers.AudioPlayer audioPlayer,ITingArticleService tingArticleService, ITingDownloadService tingDownloadService, ICommonService commonService,ShareManager shareManager, Downloader downloader)
        {
            
            this.downloader = downloader;
            this.audioPlayer = audioPlayer;
            this.shareManager = shareManager;
            this.commonService = commonService;
            this.tingArticleService = tingArticleService;
            this.tingDownloadService = tingDownloadService;
            this.tingPlayerInfoManager = new TingPlayerInfoManager();
            // Both clients are built once with their app credentials and redirect address, and
            // ShareManager uses them both to exchange codes for tokens and to post.
            this.weiboClient = new WeiboClient("YOUR_WEIBO_APP_KEY", "YOUR_WEIBO_APP_SECRET", "http://192.168.0.0");
            this.doubanClient = new DoubanClient("YOUR_DOUBAN_APP_KEY", "YOUR_DOUBAN_APP_SECRET", "http://192.168.0.0");

            this.Paragraphs = new ObservableCollectionExt<ArticleItem>();
            this.Tings = new ObservableCollectionExt<PlayInfo>();

            // The handler is attached only at run time, so the designer never subscribes to the
            // player.
            if (DesignMode.DesignModeEnabled == false)
            {
                this.audioPlayer.TingChanged += audioPlayer_TingChanged;
            }
            
            
        }

        
        public ObservableCollectionExt<PlayInfo> Tings { get; set; }
        public ObservableCollectionExt<ArticleItem> Paragraphs { get; set; }
        public Helpers.AudioPlayer AudioPlayer
        {
            get
            {
                return this.audioPlayer;
            }
        }

        /// <summary>
        /// The setter starts LoadArticle without awaiting it, so it returns before the article
        /// arrives; assigning the same item again starts another load, which LoadArticle skips only
        /// while that URL is still loading.
        /// </summary>
        public PlayInfo PlayInfo
        {
            get { return playInfo; }
            set
            {
                this.playInfo = value;
                NotifyOfPropertyChange("PlayInfo");

                if (DesignMode.DesignModeEnabled == false)
                {
                    LoadArticle();
                }

            }
        }


        /// <summary>
        /// Reset to false by LoadIfLikeFavInfo before each query and set true only after a
        /// successful server answer.
        /// </summary>
        public bool IsFav
        {
            get { return this.isFav; }
            set
            {
                this.isFav = value;
                this.NotifyOfPropertyChange("IsFav");
            }
        }

        public bool IsLike
        {
            get { return this.isLike; }
            set
            {
                this.isLike = value;
                this.NotifyOfPropertyChange("IsLike");
            }
        }

        /// <summary>
        /// The argument is the id of the now-current ting; the work is posted to the page
        /// dispatcher so Tings and the bound properties are changed on the UI thread, and the
        /// returned action is not awaited.
        /// </summary>
        private void audioPlayer_TingChanged(object sender, string e)
        {
            var action = this.Page.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, delegate
            {
                var ting = Tings.FirstOrDefault(t => t.TingId.Equals(e));
                // An id missing from Tings falls back to the first item, which is null for an
                // empty list.
                if (ting == null)
                {
                    PlayInfo = Tings.FirstOrDefault<PlayInfo>();
                }
                else if (playInfo == null || (!ting.TingId.Equals(playInfo.TingId)))
                {
                    // PlayInfo is reassigned only when the id differs, so repeated events for the
                    // same ting do not reload the article.
                    PlayInfo = ting;
                }
                
           

                // The flags are queried again on every event, whether or not the selection
                // changed.
                LoadIfLikeFavInfo();
            });
        }


        /// <summary>
        /// Two start paths: when Tings was filled before the view loaded, that list replaces the
        /// saved one and plays from the selected item; otherwise the saved list is restored and
        /// played from its start.
        /// </summary>
        protected async override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            
            await tingPlayerInfoManager.Load();

            if (this.Tings.Count > 0)
            {
                // ToList copies the items, so later changes to the observable collection do not
                // alter the saved list.
                this.tingPlayerInfoManager.PlayInfos = Tings.ToList();
                await tingPlayerInfoManager.Save();
                this.audioPlayer.Play(Tings.ToList(), playInfo.TingId);
                // The background task sends TingChanged only for a new ting, so the flags of the
                // one already playing are loaded here.
                LoadIfLikeFavInfo();
            }
            else
            {
                // The restored items are copied into Tings so the page list and the player use the
                // same sequence.
                foreach (var item in tingPlayerInfoManager.PlayInfos)
                {
                    Tings.Add(item);
                }
                // With nothing saved there is nothing to play, so the page shows a notice and
                // returns to the previous page.
                if (Tings.Count == 0)
                {
                    ToastManager.Show("当前没有正在播放的Ting");
                    NavigationService.GoBack();
                    return;
                }

                PlayInfo = Tings.FirstOrDefault();
                // An empty start id is passed here, unlike the other path, which starts at the
                // selected item's id.
                this.audioPlayer.Play(Tings.ToList(), string.Empty);
               this.audioPlayer.GetTingId();

            }
        }

        protected override void NavigationOnNavigatedTo(object sender, NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);

            // The IsPlay flag is only raised here to match a background player that is already
            // playing; it is never cleared on this path.
            if (BackgroundMediaPlayer.Current.CurrentState == MediaPlayerState.Playing)
            {
                this.audioPlayer.IsPlay = true;
            }

            this.audioPlayer.Resume();
            // Subscribed on every arrival and removed in NavigationOnNavigatedFrom, so at most one
            // handler is attached while the page is shown.
            DataTransferManager.GetForCurrentView().DataRequested += dataTransferManager_DataRequested;
        }


        public void TingTapped(PlayInfo tingInfo)
        {
            // Only asks the player to switch; PlayInfo is not set here.
            this.audioPlayer.ChangeTingId(tingInfo.TingId);   
        }


         /// <summary>
         /// Reads the article from the local store by URL, and when it is not stored fetches the
         /// HTML, stores it, then splits it into paragraph items for the page.
         /// </summary>
         async void LoadArticle()
        {
            if (this.playInfo == null)
            {
                return;
            }

            var url = this.PlayInfo.WebviewUrl;
            // A different URL proceeds even while another load runs, and the newer load takes over
            // webUrl and the paragraph list.
            if (Paragraphs.IsLoading && url.Equals(webUrl))
            {
                return;
            }

            Paragraphs.IsLoading = true;
            webUrl = url;
            // Cleared before fetching so the previous item's text is never shown under the new
            // title.
            Paragraphs.Clear();

            var article = tingArticleService.Get(url);

            if (article == null)
            {
                var result = await this.DataService.GetHtml(url);

                // The selection may have changed during the fetch; a stale result is dropped, and
                // IsLoading is left to the newer load, which resets it when it finishes.
                if (!url.Equals(PlayInfo.WebviewUrl))
                {
                    return;
                }

                if (result.IsSuccess)
                {
                    article = new TingArticle();
                    article.Url = url;
                    article.Html = result.Content;
                    // Stored so the next visit to the same URL skips the network.
                    tingArticleService.Insert(article);
                }
                else
                {
                    ToastManager.Show(result.ErrorMessage);
                }
            }

            if (article != null)
            {
                // The stored HTML is parsed into ArticleItems, which are appended in order.
                var collection = Telrotec.Helpers.ArticleHelper.LoadHtml(article.Html);
                foreach (ArticleItem item in collection)
                {
                    Paragraphs.Add(item);
                }
            }

            Paragraphs.IsLoading = false;
        }


        public void Next()
        {
            // Like Previous, this only moves the player; the page selection follows through the
            // TingChanged handler.
            audioPlayer.Next();
        }

        public void Previous()
        {
            audioPlayer.Previous();

        }

     

        /// <summary>
        /// Both flags are cleared first, so a logged-out user or a missing item always shows both
        /// as off, and the previous item's state never lingers.
        /// </summary>
        async void LoadIfLikeFavInfo()
        {
            IsFav = false;
            IsLike = false;

            if (this.UserInfoManager.IsLog && playInfo != null)
            {
                // The item being asked about is captured so its answer can be matched against the
                // selection when the call returns.
                var asked = playInfo;
                var result = await commonService.GetIfLikeFav(this.UserInfoManager.User.Auth, this.playInfo.TingContentId);

                // Result 1 marks success in the response body; any other value leaves both flags
                // false. An answer for a piece that is no longer current is dropped.
                if (result.IsSuccess && result.Content.Result==1 && asked == playInfo)
                {
                    IsFav = result.Content.Data.Fav == 1;
                    IsLike = result.Content.Data.Like == 1;
                }
            }
        }



        /// <summary>
        /// Toggles the favourite state from isFav: it adds when false and removes when true, and
        /// changes the flag only when the server answers with Result 1.
        /// </summary>
        public async void TingFavorite()
        {
            if (CheckLog() == false)
                return;

            StatusBar.GetForCurrentView().ProgressIndicator.Text = "正在加载";
            await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();
            // A server refusal shows the message the server sent, while a failed request shows the
            // transport error.
            if (isFav == false)
            {
                var result = await commonService.AddFav(this.UserInfoManager.User.Auth, this.playInfo.TingContentId);
                if (result.IsSuccess)
                {
                    if (result.Content.Result == 1)
                    {
                        ToastManager.Show("收藏成功");
                        IsFav = true;
                    }
                    else
                    {
                        ToastManager.Show(result.Content.Data.Message);
                    }
                }
                else
                {
                    ToastManager.Show(result.ErrorMessage);
                }
            }
            else
            {
                var result = await commonService.DelFav(this.UserInfoManager.User.Auth, this.playInfo.TingContentId);
                if (result.IsSuccess)
                {
                    if (result.Content.Result == 1)
                    {
                        ToastManager.Show("取消收藏成功");
                        IsFav = false;
                    }
                    else
                    {
                        ToastManager.Show(result.Content.Data.Message);
                    }
                }
                else
                {
                    ToastManager.Show(result.ErrorMessage);
                }
            }
            // Reached on every branch after the login check, so the progress indicator always
            // closes.
            await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();
        }


        /// <summary>
        /// Recommending works one way only: an item that is already liked gets a notice and makes
        /// no call, and success changes the flag without a notice.
        /// </summary>
        public async void TingSupport()
        {
            if (CheckLog() == false)
                return;
            
            if (isLike)
            {
                ToastManager.Show("你已经推荐过了");
                return;
            }
            
            StatusBar.GetForCurrentView().ProgressIndicator.Text = "正在加载";
            await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();

            var result = await commonService.AddLike(this.UserInfoManager.User.Auth, this.playInfo.TingContentId);
            
            if (result.IsSuccess)
            {
                if (result.Content.Result == 1)
                {
                   
                    IsLike = true;
                }
                else
                {
                    ToastManager.Show(result.Content.Data.Message);
                }
            }
            else
            {
                ToastManager.Show(result.ErrorMessage);
            }

            await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();

        }



        /// <summary>
        /// Raised when the system share pane opens, for example from the last option in Share, and
        /// fills the package with the share title, a fixed description, and the share text followed
        /// by the URL on a new line.
        /// </summary>
        private void dataTransferManager_DataRequested(DataTransferManager sender, DataRequestedEventArgs e)
        {
           
            DataRequest request = e.Request;
            request.Data.Properties.Title=(playInfo.ShareInfo.Title);
            request.Data.Properties.Description=("分享片刻Ting");
            request.Data.SetText(string.Format("{0}\n{1}",playInfo.ShareInfo.Text,playInfo.ShareUrl));
      

        }


        /// <summary>
        /// 分享
        /// </summary>
        public async void Share()
        {
            // Every option below reads playInfo, so sharing stops here when nothing is selected.
            if (this.playInfo == null)
            {
                ToastManager.Show("当前没有播放的Ting");
                return;
            }

            // Text and URL are joined by one space; for example, ShareText "Listen" with ShareUrl
            // "u" gives "Listen u".
            string text = string.Format("{0} {1}", playInfo.ShareText,playInfo.ShareUrl);

            var result = await shareManager.ShowShareDialog();
            // A null result means the dialog was dismissed.
            if (result == null)
                return;

            string key = result.ToString();


            // The key is the label of the chosen option; an unknown label matches no case and does
            // nothing.
            switch (key)
            {
                case "微博":
                    var wbToken = this.shareManager.GetToken("weibo");
                    // Without a stored token this option posts nothing here; posting after a web
                    // login happens in ContinueWebAuthentication.
                    if (wbToken == null)
                        return;
                    // The mask covers the page only while the post runs and is hidden once the
                    // result notice is shown.
                    Calnotec.UI.Utility.PopupHelper.ShowMask("正在分享");
                    bool wbResult = await this.shareManager.ShareToWeibo(weiboClient, text, wbToken.AccessToken);
                    ToastManager.Show(wbResult ? "发布成功" : "发布失败");
                     Calnotec.UI.Utility.PopupHelper.HideMask();
                    break;
               
                case "豆瓣":
                    var dbToken = this.shareManager.GetToken("douban");
                    if (dbToken == null)
                        return;
                    Calnotec.UI.Utility.PopupHelper.ShowMask("正在分享");
                    bool dbResult = await this.shareManager.ShareToDouban(doubanClient, text, dbToken.AccessToken);
                    ToastManager.Show(dbResult ? "发布成功" : "发布失败");
                    Calnotec.UI.Utility.PopupHelper.HideMask();
                    break;
                case "微信朋友":
                    // The two WeChat options differ only in scene, a direct chat versus the
                    // timeline, and both pass the same title, text, link and icon image.
                    await this.shareManager.WechatShare(playInfo.Title, this.playInfo.ShareText, this.playInfo.ShareUrl, "http://cdn.marketplaceimages.windowsphone.com/v8/images/3e372797-b1b0-4048-98e3-0ffb62fb6bea?imageType=ws_icon_large", WechatShareScene.Session);
                    break;
                case "微信朋友圈":
                    await this.shareManager.WechatShare(playInfo.Title, this.playInfo.ShareText, this.playInfo.ShareUrl, "http://cdn.marketplaceimages.windowsphone.com/v8/images/3e372797-b1b0-4048-98e3-0ffb62fb6bea?imageType=ws_icon_large", WechatShareScene.TimeLine);
                    break;
                case "短信":
                    var msg = new ChatMessage();
                    msg.Body = text;
                    // The SMS and email options open the system compose screens prefilled with the
                    // same text, and email uses the title as its subject.
                    await ChatMessageManager.ShowComposeSmsMessageAsync(msg);
                    break;
                case "邮件":
                    var emailMessage = new EmailMessage();
                    
                    emailMessage.Subject = this.playInfo.Title;
                    emailMessage.Body = text;

                    await EmailManager.ShowComposeNewEmailAsync(emailMessage);
                    break;
                case "QQ":
                    ToastManager.Show("暂不支持");
                    break;
                case "其他":
                    // Opening the system share pane raises DataRequested, which is handled by
                    // dataTransferManager_DataRequested.
                    DataTransferManager.ShowShareUI();
                    break;
            }

        }


        /// <summary>
        /// 认证回调
        /// </summary>
        /// <param name="args"></param>
        public async void ContinueWebAuthentication(WebAuthenticationBrokerContinuationEventArgs args)
        {
            // Anything other than success, such as a cancelled login, is ignored without a notice.
            if (args.WebAuthenticationResult.ResponseStatus == WebAuthenticationStatus.Success)
            {
                TokenResult token = null;
                // The oauth_type value stored with the request selects which client finishes the
                // exchange.
                string oauthType = args.ContinuationData["oauth_type"].ToString();
                // The same text that Share builds is posted once the token arrives.
                string text = string.Format("{0} {1}", playInfo.ShareText, playInfo.ShareUrl);
                Calnotec.UI.Utility.PopupHelper.ShowMask("正在授权");
                switch (oauthType)
                {
                    
                    case "douban":
                        var db_rspData = args.WebAuthenticationResult.ResponseData;
                        // The lookbehind takes what follows "code=" up to the next ampersand or
                        // the end; for example, a response ending in "?code=abc&state=1" yields
                        // "abc".
                        var db_code = Regex.Match(db_rspData, "(?<=code=)[^&]*");
                        // When no code is present nothing is posted, and only the mask is hidden.
                        if (db_code.Success)
                        {
                            var code = db_code.Value;
                            token = await shareManager.GetToken(doubanClient, oauthType, code);

                            if (token != null)
                            {
                                bool result = await this.shareManager.ShareToDouban(doubanClient, text, token.AccessToken);
                                ToastManager.Show(result ? "发布成功" : "发布失败");
                            }
                            else
                            {
                                ToastManager.Show("授权失败");
                            }
                        }

                        break;
                    case "weibo":
                        var wb_rspData = args.WebAuthenticationResult.ResponseData;
                        //检索Code
                        var wb_code = Regex.Match(wb_rspData, "(?<=code=)[^&]*");
                        if (wb_code.Success)
                        {
                            // 获取Code
                            var code = wb_code.Value;
                            token = await shareManager.GetToken(weiboClient, oauthType, code);

                            if (token != null)
                            {
                                bool result =await this.shareManager.ShareToWeibo(weiboClient, text, token.AccessToken);
                                ToastManager.Show(result ? "发布成功" : "发布失败");
                            }
                            else
                            {
                                ToastManager.Show("授权失败");
                            }
                        }

                        break;
                }
                // Hidden after either branch and after an unknown oauth type.
                Calnotec.UI.Utility.PopupHelper.HideMask();
            }
        }

        public async void Download(PlayInfo tingInfo, Windows.UI.Xaml.Input.TappedRoutedEventArgs args)
        {
            // Marking the tap handled keeps it from reaching parent elements, so pressing download
            // does not also act on the list item.
            args.Handled = true;
            Calnotec.UI.Utility.ProgressIndicatorHelper.ShowIndicator("正在下载");

            var result = await this.downloader.Download(tingInfo);
            Calnotec.UI.Utility.ProgressIndicatorHelper.HideIndicator();
            // Whatever message the downloader returns is shown as is.
            ToastManager.Show(result);

        }

        /// <summary>
        /// After confirmation each item is queued in list order, one awaited call at a time; the
        /// per-item results are ignored and the final notice is shown regardless.
        /// </summary>
        public async void DownloadAll()
        {
            var result = await Calnotec.Common.Utils.MessageBox.ShowAsync("确定要下载所有的Ting吗", "提示", MessageBoxButton.OKCancel, "确定", "取消");
            if (result == MessageBoxResult.OK)
            {
                Calnotec.UI.Utility.ProgressIndicatorHelper.ShowIndicator("正在加入下载队列，请稍后");

                foreach (var item in Tings)
                {
                    await this.downloader.Download(item);
                }

                Calnotec.UI.Utility.ProgressIndicatorHelper.HideIndicator();
                ToastManager.Show("所有Ting已加入下载队列");
            }

        }

        protected override void NavigationOnNavigatedFrom(object sender, NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            // The player is suspended on every exit from the page and resumed again in
            // NavigationOnNavigatedTo or OnResume.
            this.audioPlayer.Suspend();
            // The share handler, attached while the page shows, is detached whenever it is left.
            DataTransferManager.GetForCurrentView().DataRequested -= dataTransferManager_DataRequested;
        }

        public void OnResume()
        {
            // Resuming the app resumes the player just as returning to the page does.
            this.audioPlayer.Resume();
        }

        /// <summary>
        /// Nothing runs on suspend here; suspending the player happens only when the page is left.
        /// </summary>
        public void OnSuspend()
        {
            
        }

    }
}
