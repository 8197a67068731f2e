/*
 * Backs an about page: it shows the app version, opens a feedback email and the store review page,
 * runs an in-app purchase, and shares a fixed promotional text. Sharing takes two routes. The
 * system share pane is fed by a DataRequested handler that is attached only while the page shows.
 * ShareToFriend posts through ShareManager with a stored token, or hands off to WeChat. When a
 * Weibo or Douban web sign-in resumes the app, ContinueWebAuthentication pulls the code from the
 * response, trades it for a token through ShareManager and posts the same text.
 */
using Caliburn.Micro;
using Microsoft.Advertising.Mobile.UI;
using Telrotec.Common;
using Telrotec.Helpers;
using Calnotec.UI.Common;
using Calnotec.UI.Utility;
using Calnotec.Common.Utils;
using Calnotec.Utility.Helpers;
using Calnotec.Weibo.Social;
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Email;
using Windows.ApplicationModel.Store;
using Windows.Foundation;
using Windows.System;
using System.Xml.Serialization;
using Telrotec.Models;
using Windows.Storage;

namespace Telrotec.ViewModels
{
    public class AboutViewModel : ViewModelBase, IWebAuthenticationContinuable
    {
        /// <summary>
        /// TEXT is the body posted to Weibo and Douban and put on the share pane. TITLE and DESC go
        /// to the share pane and the WeChat card, while LINK and ICON go only to the WeChat card.
        /// </summary>
        private const string TEXT = "Windows Phone 版片刻上线了，欢迎Wper下载，我在#片刻·WP# http://www.windowsphone.com/s?appid=e34818ef-64d5-4b19-92b1-a6d0130f838f";
        private const string ICON = "http://cdn.marketplaceimages.windowsphone.com/v8/images/3e372797-b1b0-4048-98e3-0ffb62fb6bea?imageType=ws_icon_large";
        private const string TITLE = "片刻 for Windows Phone";
        private const string DESC = "《片刻》WP第三方客户端，为与众不同的你而作。深陷浮躁的世界与喧闹的社交环境，你有多久没有停下驻足，观照内心？";
        private const string LINK = "http://www.windowsphone.com/s?appid=e34818ef-64d5-4b19-92b1-a6d0130f838f";

        /// <summary>
        /// Comes from the constructor and does all token work and posting for this view.
        /// </summary>
        private readonly ShareManager shareManager;

        /// <summary>
        /// Built once in the constructor and passed to every ShareManager call for that service,
        /// for both the token exchange and the post.
        /// </summary>
        private readonly SocialClientBase doubanClient;
        private readonly SocialClientBase weiboClient;

        public AboutViewModel(ShareManager shareManager)
        {
            this.shareManager = shareManager;
            this.weiboClient = new WeiboClient("YOUR_WEIBO_APP_KEY", "YOUR_WEIBO_APP_SECRET", "http://192.168.0.0");
            this.doubanClient = new DoubanClient("YOUR_DOUBAN_APP_KEY", "YOUR_DOUBAN_APP_SECRET", "http://192.168.0.0");
        }

        protected override void NavigationOnNavigatedTo(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);
            DataTransferManager dataTransferManager = DataTransferManager.GetForCurrentView();
            // Subscribing while the page shows makes the system share pane use TITLE, DESC and
            // TEXT whenever a share is requested from this view.
            dataTransferManager.DataRequested += dataTransferManager_DataRequested;
        }

        protected override void NavigationOnNavigatedFrom(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            // Detached whenever the page is left, so a page stacked under another does not answer
            // for the page that shows; it attaches again when it shows again.
            DataTransferManager.GetForCurrentView().DataRequested -= dataTransferManager_DataRequested;
        }


        #region IWebAuthenticationContinuable

        /// <summary>
        /// Only a successful broker result goes further, so a failed or dismissed sign-in returns
        /// before any mask is shown. The "oauth_type" entry in ContinuationData picks the service.
        /// </summary>
        public async void ContinueWebAuthentication(WebAuthenticationBrokerContinuationEventArgs args)
        {
            if (args.WebAuthenticationResult.ResponseStatus != Windows.Security.Authentication.Web.WebAuthenticationStatus.Success)
                return;

            // Set by the mask's cancel callback. It is read only after the token exchange, so a
            // user who cancels while the token is fetched gets no post and no toast.
            bool isCancel = false;

            var oauthType = args.ContinuationData["oauth_type"].ToString();

            PopupHelper.ShowMask("正在授权", () => isCancel = true);

            // An oauth_type other than "douban" or "weibo" matches no case, so the mask is shown
            // and then hidden with nothing done.
            switch (oauthType)
            {
                case "douban":
                    var doubanUrl = args.WebAuthenticationResult.ResponseData;
                    // The lookbehind takes the text after the first "code=" up to the next "&".
                    // For example, "...?code=abc123&state=x" gives "abc123". With no code, the
                    // break still reaches the mask hiding below.
                    var doubanMatch = Regex.Match(doubanUrl, "(?<=code=)[^&]*");
                    if (!doubanMatch.Success)
                        break;
                    var doubanCode = doubanMatch.Value;
                    var doubanToken = await this.shareManager.GetToken(doubanClient, oauthType, doubanCode);
                    // A cancel that comes after this point, while posting, is not checked, so the
                    // post and its toast still happen.
                    if (isCancel)
                        break;
                    if (doubanToken != null)
                    {
                        bool doubanShared = await this.shareManager.ShareToDouban(this.doubanClient, TEXT, doubanToken.AccessToken);
                        ToastManager.Show(doubanShared ? "发布成功" : "发布失败");
                    }
                    else
                    {
                        ToastManager.Show("授权失败");
                    }
                    break;
                case "weibo":
                    var url = args.WebAuthenticationResult.ResponseData;
                    // Parses the code the same way as the Douban branch.
                    var match = Regex.Match(url, "(?<=code=)[^&]*");
                    if (!match.Success)
                        break;
                    var code = match.Value;
                    var weiboToken = await this.shareManager.GetToken(weiboClient, oauthType, code);

                    if (isCancel)
                        break;

                    if (weiboToken != null)
                    {
                        bool success = await this.shareManager.ShareToWeibo(this.weiboClient, TEXT, weiboToken.AccessToken);
                        ToastManager.Show(success ? "发布成功" : "发布失败");
                    }
                    else
                    {
                        ToastManager.Show("授权失败");
                    }
                    break;
            }

            // After a cancel the method leaves the mask alone. Every other path through the
            // switch, including a missing code, ends here with the mask hidden.
            if (!isCancel)
            {
                PopupHelper.HideMask();
            }
        }

        #endregion

        /// <summary>
        /// Fills each share request with the constants only; no link or icon is added, unlike the
        /// WeChat card.
        /// </summary>
        private void dataTransferManager_DataRequested(DataTransferManager sender, DataRequestedEventArgs e)
        {
            DataRequest request = e.Request;
            request.Data.Properties.Title = TITLE;
            request.Data.Properties.Description = DESC;
            request.Data.SetText(TEXT);
        }

        public string Version
        {
            get
            { 
                return AppInfoHelper.Version;
            }
        }

        public async void Feedback()
        {
            // The subject joins the app name and version. For example, name "X" and version "1.0"
            // gives "X Ver 1.0" followed by the feedback word.
            string name = string.Format("{0} Ver {1}反馈", await AppInfoHelper.GetAppName(), this.Version);

            var emailMessage = new EmailMessage();
            emailMessage.To.Add(new EmailRecipient("feedback@contact.example", "Support"));
            emailMessage.Subject = name;
            emailMessage.Body = "";
            // Opens the compose screen with an empty body; the user still has to send the message.
            await EmailManager.ShowComposeNewEmailAsync(emailMessage);
        }

        public async void Rate()
        {
            // The zune:reviewapp scheme with the app's store id opens its review page.
            Uri reviewUri = new Uri(string.Concat("zune:reviewapp?appid=", CurrentApp.AppId));
            await Launcher.LaunchUriAsync(reviewUri);
        }

        public async void PayForAd()  
        {
            try
            {
                // Both a failed listing load and a failed purchase end in the same failure toast.
                var listingInformation = await CurrentApp.LoadListingInformationByProductIdsAsync(new[] { "pay_for_ad" });
                var first = listingInformation.ProductListings.FirstOrDefault();
                try
                {
                    // When no listing comes back, FirstOrDefault yields a default pair whose Value
                    // is null, so this line throws and the inner catch shows the failure toast.
                    string receipt = await CurrentApp.RequestProductPurchaseAsync(first.Value.ProductId, false);
                    ToastManager.Show("操作成功");
                    // Reported whenever the purchase call returns without throwing, which lets
                    // this consumable product be bought again.
                    CurrentApp.ReportProductFulfillment("pay_for_ad");
                }
                catch (Exception)
                {
                    ToastManager.Show("操作失败");
                }
            }
            catch (Exception)
            {
                ToastManager.Show("操作失败");
            }
        }

        public async void ShareToFriend()
        {
            var choice = await shareManager.ShowShareDialog();
            string key = null;
            // A null choice leaves key null, which matches no case, so the method does nothing.
            if (choice != null)
                key = choice.ToString();

            switch (key)
            {
                case "微博":
                    {
                        // Looks up a token already held by ShareManager for the service. When none
                        // is returned, the case ends silently without starting a sign-in.
                        var token = this.shareManager.GetToken("weibo");
                        if (token == null)
                            break;
                        bool success = await this.shareManager.ShareToWeibo(weiboClient, TEXT, token.AccessToken);
                        ToastManager.Show(success ? "发布成功" : "发布失败");
                        break;
                    }
                case "豆瓣":
                    {
                        var token = this.shareManager.GetToken("douban");
                        if (token == null)
                            break;
                        bool success = await this.shareManager.ShareToDouban(doubanClient, TEXT, token.AccessToken);
                        ToastManager.Show(success ? "发布成功" : "发布失败");
                        break;
                    }
                case "微信朋友":
                    {
                        // WeChat gets a card built from title, description, link and icon rather
                        // than TEXT; Session and TimeLine choose where it is posted.
                        await this.shareManager.WechatShare(TITLE, DESC, LINK, ICON, WechatShareScene.Session);
                        break;
                    }
                case "微信朋友圈":
                    {
                        await this.shareManager.WechatShare(TITLE, DESC, LINK, ICON, WechatShareScene.TimeLine);
                        break;
                    }
                // QQ is offered in the dialog but only shows an unsupported toast.
                case "QQ":
                    ToastManager.Show("暂不支持");
                    break;
            }
        }
    }
}
