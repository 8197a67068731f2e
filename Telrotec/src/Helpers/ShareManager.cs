/*
 * Shares content to Weibo, Douban and WeChat, and gets and caches the OAuth tokens that Weibo and
 * Douban sharing need. The synchronous GetToken either returns a token already held by
 * UserInfoManager or starts the web authentication broker and returns null. The authorization code
 * from the broker's redirect then goes to the async GetToken overload, which exchanges it for a
 * token and stores it back in UserInfoManager. ShareToWeibo and ShareToDouban post text with that
 * token. They report failures through toasts and a false result rather than by throwing.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Calnotec.UI.Utility;
using Calnotec.Utility.Helpers;
using System;
using System.Threading.Tasks;
using Windows.Foundation.Collections;
using Windows.Security.Authentication.Web;
using Windows.UI.Xaml;
using Newtonsoft.Json;
using Telrotec.Controls;
using Telrotec.Models;
using Telrotec.Utility;
using Calnotec.Controls;
using Calnotec.Controls.AwaitableUI;
using Calnotec.Weibo.Social;

namespace Telrotec.Helpers
{
    public class ShareManager
    {
        /// <summary>
        /// Holds the cached Weibo and Douban tokens. The synchronous GetToken reads them and the
        /// async GetToken overload writes them.
        /// </summary>
        private readonly UserInfoManager userInfoManager;

        public ShareManager(UserInfoManager userInfoManager)
        {
            this.userInfoManager = userInfoManager;
        }

        public void ShareToOAuth()
        {
        }

        public void ShareToWith()
        {
        }

        public async Task<object> ShowShareDialog()
        {
            var sharePanel = new SharePanelControl();
            var popupAnimator = new SlidePopupAnimator();

            // Completes with the string argument of the first ShareItemClick raised by the panel.
            // The first two lambdas attach and detach the handler, and the third shows the panel
            // as a popup using the slide animator.
            return
                await
                    EventAsync.FromEvent<string>(
                        eh => sharePanel.ShareItemClick += eh,
                        eh => sharePanel.ShareItemClick -= eh,
                        () =>
                            PopupHelper.ShowDialog(sharePanel, popupAnimator, true, false, 0.8));
        }

        public TokenResult GetToken(string authType)
        {
            TokenResult tokenResult = null;
            SocialClientBase client;
            // Only "weibo" and "douban" are accepted; any other value throws
            // NotImplementedException before any token lookup.
            switch (authType)
            {
                case "weibo":
                    client = new WeiboClient("YOUR_WEIBO_APP_KEY", "YOUR_WEIBO_APP_SECRET",
                        "http://192.168.0.0");
                    tokenResult = userInfoManager.WeiboToken;
                    break;
                case "douban":
                    client = new DoubanClient("YOUR_DOUBAN_APP_KEY", "YOUR_DOUBAN_APP_SECRET",
                        "http://192.168.0.0");
                    tokenResult = userInfoManager.DoubanToken;
                    break;
                default:
                    throw new NotImplementedException(string.Format("不支持该类型 {0}", authType));
            }
            // No cached token, so start the broker flow at the client's authorize URL and wait for
            // the fixed redirect URI.
            if (tokenResult == null)
            {
                var startUri = new Uri(client.AuthorizeUrl);
                var endUri = new Uri("http://192.168.0.0");

                var parameters = new ValueSet();
                // The ValueSet is passed as continuation data, so oauth_type comes back with the
                // broker's result and identifies which service the code belongs to.
                parameters.Add("oauth_type", authType);

                WebAuthenticationBroker.AuthenticateAndContinue(startUri, endUri, parameters,
                    WebAuthenticationOptions.None);
                // Null here means authentication was started rather than a token being available;
                // the token only exists once the async overload has stored it.
                return null;
            }
            return tokenResult;
        }

        public async Task<bool> ShareToWeibo(SocialClientBase client, string text, string token)
        {
            var isSharedSuccess = false;

            // The token is sent both as this form field and as an access_token header; visible,
            // lat and long are always sent as "0".
            var parameters = new Dictionary<string, string>
            {
                {"client_id", client.AppId},
                {"access_token", token},
                {"status", text},
                {"visible", "0"},
                {"lat", "0"},
                {"long", "0"}
            };

            try
            {
                using (var httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Add("access_token", token);
                    var response =
                        await httpClient.PostAsync(client.PublishUrl, new FormUrlEncodedContent(parameters));
                    // Only 200 counts as success, and unlike ShareToDouban no success toast is
                    // shown.
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            var resultString = await response.Content.ReadAsStringAsync();
                            var weiboStatus = JsonConvert.DeserializeObject<WeiboStatus>(resultString);
                            isSharedSuccess = true;
                            break;
                        case HttpStatusCode.BadRequest:
                            var errorString = await response.Content.ReadAsStringAsync();
                            var result = JsonConvert.DeserializeObject<WeiboErrorResult>(errorString);
                            // Error 20019 is reported as duplicate content and 20012 as text over
                            // 140 characters; any other code gets a generic failure toast.
                            if (result.ErrorCode == 20019)
                            {
                                ToastManager.Show("分享失败，内容重复");
                            }
                            else if (result.ErrorCode == 20012)
                            {
                                ToastManager.Show("分享失败，内容超过140个字");
                            }
                            else
                            {
                                ToastManager.Show("分享失败");
                            }
                            break;
                        default:
                            var otherResultString = await response.Content.ReadAsStringAsync();
                            ToastManager.Show("其他错误");
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // Network failures and bodies that cannot be parsed end here, and the method
                // returns false.
                ToastManager.Show("发布失败");
            }

            return isSharedSuccess;
        }

        public async Task<bool> ShareToDouban(SocialClientBase client, string text, string token)
        {
            var isSharedSuccess = false;

            var parameters = new Dictionary<string, string>
            {
                {"source", client.AppId},
                {"text", text}
            };

            try
            {
                using (var httpClient = new HttpClient())
                {
                    // Douban takes the token as a Bearer Authorization header, with the app id
                    // sent in the form as source.
                    httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
                    var response =
                        await httpClient.PostAsync(client.PublishUrl, new FormUrlEncodedContent(parameters));
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            var resultString = await response.Content.ReadAsStringAsync();
                            var statusResult = JsonConvert.DeserializeObject<DoubanStatus>(resultString);
                            isSharedSuccess = true;
                            ToastManager.Show("发布成功");
                            break;
                        default:
                            // Every non-200 response is parsed as a DoubanErrorResult and its Msg
                            // is shown. If the body does not parse into that shape, the exception
                            // is caught below and its message is shown.
                            var errorString = await response.Content.ReadAsStringAsync();
                            var otherResult = JsonConvert.DeserializeObject<DoubanErrorResult>(errorString);
                            ToastManager.Show(otherResult.Msg);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ToastManager.Show(string.Format("发布失败{0}", ex.Message));
            }

            return isSharedSuccess;
        }

        public async Task<TokenResult> GetToken(SocialClientBase client, string authType, string code)
        {
            TokenResult tokenResult = null;

            var isCancel = false;
            // The cancel callback only sets isCancel. The exchange still runs to completion, and
            // the flag only decides whether the mask is hidden afterwards.
            PopupHelper.ShowMask("正在授权", () => isCancel = true);

            // OAuth 2 authorization-code exchange, sending the code from the redirect together
            // with the app's id, secret and redirect URI.
            var parameters = new Dictionary<string, string>
            {
                {"client_id", client.AppId},
                {"client_secret", client.AppSecret},
                {"grant_type", "authorization_code"},
                {"redirect_uri", client.AppRedirectUrl},
                {"code", code},
            };

            try
            {
                using (var httpClient = new HttpClient())
                {
                    var uri = client.RootUrl + client.TokenUrl;
                    var response = await httpClient.PostAsync(uri, new FormUrlEncodedContent(parameters));

                    // A non-success status throws here, and the empty catch swallows it, so the
                    // method returns null.
                    response.EnsureSuccessStatusCode();

                    var resultString = await response.Content.ReadAsStringAsync();

                    tokenResult = JsonConvert.DeserializeObject<TokenResult>(resultString);
                    // The token is cached only for "weibo" or "douban"; any other authType returns
                    // it without storing it.
                    switch (authType)
                    {
                        case "weibo":
                            userInfoManager.WeiboToken = tokenResult;
                            break;
                        case "douban":
                            userInfoManager.DoubanToken = tokenResult;
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            // When the user has cancelled, the mask is left for the cancel path rather than hidden
            // again.
            if (!isCancel)
            {
                PopupHelper.HideMask();
            }

            return tokenResult;
        }

        /// <summary>
        /// 分享到微信
        /// </summary>
        public async Task<bool> WechatShare(string title, string desc, string link, string image,
            WechatShareScene scene)
        {
            // The handler takes the link first, so the arguments are reordered here.
            return await WeChatHandler.ShareWebPageAsync(link, title, desc, image, scene);
        }
    }
}
