/*
 * Checks the share paths of the shared running app: posting to two social sites through their
 * sign-in, handling a cancelled or refused sign-in, and sending to WeChat, SMS, email and the
 * system share sheet. A share is started with Shows, a target is tapped with TapShareItem, and the
 * expected message is then awaited. For the sites, Posted reads the account's timeline from the
 * site's public API with the token the app stored, so the test sees what was really posted. Tokens
 * are cleared first so the sign-in path runs.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Caliburn.Micro;
using Newtonsoft.Json.Linq;
using Telrotec.Domain.Models.Read;
using Telrotec.Utility;
using Telrotec.ViewModels;
using Telrotec.ViewModels.Reading;
using Telrotec.ViewModels.UserProfile;
using Telrotec.Views;
using Telrotec.Views.Reading;
using Telrotec.Views.UserProfile;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Core;
using Windows.Foundation.Collections;
using Windows.Security.Authentication.Web;
using Xunit;

namespace Telrotec.Tests.App
{
    [Collection("phone app")]
    public class SharingTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// What the site keeps of the statuses posted with the token.
        /// </summary>
        private static async Task<string[]> Posted(string site, string token)
        {
            // Weibo takes the token as a query parameter and returns an object with a statuses
            // array; any other site is treated as Douban, which takes a bearer header and returns
            // an array. Only each status's text is kept.
            using (var http = new HttpClient())
            {
                if (site == "weibo")
                {
                    var timeline = JObject.Parse(await http.GetStringAsync("https://api.weibo.com/2/statuses/user_timeline.json?access_token=" + token));
                    return timeline["statuses"].Select(s => (string)s["text"]).ToArray();
                }
                http.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
                return JArray.Parse(await http.GetStringAsync("https://api.douban.com/shuo/v2/statuses/user_timeline")).Select(s => (string)s["text"]).ToArray();
            }
        }

        [Fact]
        public async Task AnArticleGoesToWeiboThroughTheSignInThenStraightWithTheStoredToken()
        {
            await PhoneApp.BackToMainPage();
            // With the token cleared, the first article goes through sign-in and the second must
            // reuse the token stored by the first.
            PhoneApp.Users.WeiboToken = null;
            foreach (var contentId in new[] { "a6", "a7" })
            {
                var article = await ReadingTests.OpenArticle(contentId);
                var shown = PhoneApp.Shows("发布成功", () => article.Share());
                await PhoneApp.TapShareItem("微博");
                Assert.True(await shown);
                var text = (await IoC.Get<Telrotec.Domain.Interface.IWriteService>().GetArticle(null, contentId)).Content.Data;
                // The posted status must be the article's share text, a space and its share URL.
                Assert.Contains(text.ShareText + " " + text.ShareUrl, await Posted("weibo", PhoneApp.Users.WeiboToken.AccessToken));
            }
        }

        [Fact]
        public async Task AboutGoesToDoubanThroughTheSignIn()
        {
            await PhoneApp.BackToMainPage();
            // Clearing the token forces the sign-in before the share.
            PhoneApp.Users.DoubanToken = null;
            await PhoneApp.TapTabItem(r => r.MainMeItem, "关于");
            var about = await PhoneApp.WaitForPage<AboutView, AboutViewModel>();
            var shown = PhoneApp.Shows("发布成功", () => about.ShareToFriend());
            await PhoneApp.TapShareItem("豆瓣");
            Assert.True(await shown);
            // Assert.Single requires exactly one status on the account's timeline.
            Assert.Single(await Posted("douban", PhoneApp.Users.DoubanToken.AccessToken));
        }

        [Fact]
        public async Task ACancelledSignInPostsNothingAndARefusedCodeIsShownAsAnError()
        {
            await ReadingTests.OpenArticle("a8");
            PhoneApp.Users.WeiboToken = null;
            // The oauth_type entry tells the continuation which site the sign-in result belongs
            // to.
            var data = new ValueSet { { "oauth_type", "weibo" } };
            // A cancelled sign-in must leave the token null.
            AppHost.Activate(new WebAuthenticationBrokerContinuationEventArgs(new WebAuthenticationResult(WebAuthenticationStatus.UserCancel, null, 0), data));
            Assert.Null(PhoneApp.Users.WeiboToken);

            // A successful sign-in whose code the server turns down must show the error message
            // and still store no token.
            var refused = new WebAuthenticationBrokerContinuationEventArgs(new WebAuthenticationResult(WebAuthenticationStatus.Success, "http://192.168.0.0/?code=spent", 0), data);
            Assert.True(await PhoneApp.Shows("授权失败", () => Task.Run(() => AppHost.Activate(refused))));
            Assert.Null(PhoneApp.Users.WeiboToken);
        }

        [Fact]
        public async Task ThePlayerSharesToWeChat()
        {
            var main = await PhoneApp.BackToMainPage();
            Assert.True(await TestAppData.WaitFor(() => main.TingRecommends.Count == 25, Wait));
            // The play info is taken before the tap so the expected WeChat message can be built
            // from its title and share URL.
            var ting = main.TingRecommends[3].PlayInfo;
            await PhoneApp.OnUIThread(() => main.TingRecommendTapped(main.TingRecommends[3]));
            var player = await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            var shown = PhoneApp.Shows("[wechat] scene 1: " + ting.Title + " " + ting.ShareUrl, () => player.Share());
            await PhoneApp.TapShareItem("微信朋友");
            Assert.True(await shown);
        }

        [Fact]
        public async Task AnArticleOpenedFromItsAuthorsListSharesBySmsByEmailAndThroughTheShareSheet()
        {
            var first = await ReadingTests.OpenArticle("a9");
            await PhoneApp.OnUIThread(() => first.UserProfile());
            var author = await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
            // The author's profile must load as user 3 before their article list is opened.
            Assert.True(await TestAppData.WaitFor(() => author.UserProfile.UserInfo?.Uid == 3, Wait));
            await PhoneApp.OnUIThread(() => author.Nav2UserArticle());
            var articles = await PhoneApp.WaitForPage<UserArticleView, UserArticleViewModel>();
            Assert.True(await TestAppData.WaitFor(() => articles.Items.Any(a => a.ContentId == "a5"), Wait));
            // Article a5 is opened from the author's list rather than from a read item.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2ArticleDetail(articles.Items.First(a => a.ContentId == "a5")));
            var article = await PhoneApp.WaitForPage<ArticleDetailView, ArticleDetailViewModel>();
            Assert.Equal("a5", article.ContentId);
            Assert.True(await TestAppData.WaitFor(() => article.Paragraphs.Count > 0, Wait));

            var text = (await IoC.Get<Telrotec.Domain.Interface.IWriteService>().GetArticle(null, "a5")).Content.Data;
            // Three shares are made from the same article page, each waited for with the message
            // prefix its target produces.
            foreach (var (target, line) in new[] { ("短信", "[sms] "), ("邮件", "[email] "), ("其他", "[share] " + text.Title + " | ") })
            {
                var shown = PhoneApp.Shows(line, () => article.Share());
                await PhoneApp.TapShareItem(target);
                Assert.True(await shown, target);
            }
            // Reflection reads the private DataRequested delegate of the current view's
            // DataTransferManager; a single handler after three shares shows that each share did
            // not register another one.
            var handlers = (Delegate)typeof(DataTransferManager).GetField("DataRequested", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(DataTransferManager.GetForCurrentView());
            Assert.Single(handlers.GetInvocationList());
        }
    }
}
