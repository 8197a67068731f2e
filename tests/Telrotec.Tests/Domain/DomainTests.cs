/*
 * Integration tests that drive the domain services against an API host started by the constructor,
 * and against SQLite database files. The remote tests sign in, page a list, post and read
 * comments, and check how the shared transport turns a failed status or a non-JSON reply into an
 * error message. The comment test reuses the auth token that Login returns. The storage tests
 * write, read and remove records through the download and article services. They then poll the
 * process's open file handles to show that the database file is closed once the calls end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SQLite.Net.Platform.WinRT;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Windows.Networking.BackgroundTransfer;
using Xunit;

namespace Telrotec.Tests.Domain
{
    public class DomainTests
    {
        /// <summary>
        /// A service of the test's own, to reach ServiceBase's transport with URLs no service names.
        /// </summary>
        private class RawService : ServiceBase
        {
            public Task<RequestResult<ApiResult>> Call(string url)
            {
                // Every call posts the same single form field, so only the URL varies, and the
                // reply is read as ApiResult whatever its body holds.
                return Post<ApiResult>(url, new Dictionary<string, string> { { "client", "1" } });
            }
        }

        public DomainTests()
        {
            // xUnit builds a new instance of the class for every test, so Start runs once per
            // test, before that test's body.
            ApiServer.ApiServerHost.Start();
        }

        /// <summary>
        /// Whether every handle this process opened on the database file is closed again, once calls in flight end.
        /// </summary>
        private static Task<bool> DatabaseClosed(string file)
        {
            // Reads /proc/self/fd, so this check works only on Linux. Entries whose link target is
            // null count as closed. The check is retried every 50 ms for up to two seconds and
            // returns false if a handle on the file is still open by then.
            return TestAppData.WaitFor(() => new DirectoryInfo("/proc/self/fd").GetFileSystemInfos().All(f => f.LinkTarget == null || !f.LinkTarget.EndsWith(file)), System.TimeSpan.FromSeconds(2));
        }

        [Fact]
        public async Task LoginChecksThePasswordAndHandsBackTheSession()
        {
            var service = new DataService();

            var wrong = await service.Login("demo@telrotec.me", "nope");
            // The wrong password is only required not to yield 1; no particular failure code is
            // checked.
            Assert.NotEqual(1, wrong.Content.Result);

            var right = await service.Login("demo@telrotec.me", "123456");
            Assert.Equal(1, right.Content.Result);
            Assert.Equal(1, right.Content.Data.Uid);
            // This Auth token is what later calls pass to act as the signed-in user.
            Assert.False(string.IsNullOrEmpty(right.Content.Data.Auth));
        }

        [Fact]
        public async Task TransportMapsAnErrorStatusAndAReplyThatIsNotJson()
        {
            var service = new RawService();

            var missing = await service.Call("http://api.telrotec.me/no/such/call");
            // An unknown path makes the server answer with an error status, which the transport
            // maps to its network message while leaving Content null.
            Assert.Equal("咦！网络出了点问题~~", missing.ErrorMessage);
            Assert.Null(missing.Content);

            var page = await service.Call("http://static.telrotec.me/page/t101.html");
            // An HTML page is a successful reply that is not JSON, so the parse-failure message is
            // expected instead.
            Assert.Equal("数据解析失败", page.ErrorMessage);
        }

        [Fact]
        public async Task ListsArePagedByStartAndLimit()
        {
            var service = new DataService();

            var first = await service.GetTingRecommend(0, 25);
            var second = await service.GetTingRecommend(25, 25);

            Assert.Equal(25, first.Content.Data.List.Count);
            // Worked example: with 40 items in total, the second page must hold 15. The equality
            // holds only if the whole list fits in these two pages.
            Assert.Equal(first.Content.Data.Total, 25 + second.Content.Data.List.Count);
            // No TingId may appear on both pages, so the second page has to start right after the
            // first.
            Assert.Empty(first.Content.Data.List.Select(t => t.PlayInfo.TingId).Intersect(second.Content.Data.List.Select(t => t.PlayInfo.TingId)));
        }

        [Fact]
        public async Task ACommentAddedIsListedAndNeedsASignedInUser()
        {
            var user = (await new DataService().Login("demo@telrotec.me", "123456")).Content.Data;
            var service = new CommonService();

            // With no auth token the post must fail.
            var anonymous = await service.PublishComment(null, "匿名", "t102", "", 0);
            Assert.NotEqual(1, anonymous.Content.Result);

            var added = await service.PublishComment(user.Auth, "一条新评论", "t102", "", 0);
            Assert.Equal(1, added.Content.Result);

            var listed = await service.GetComment(user.Auth, "t102", 0, 20);
            // The new comment is matched by its text and by the signed-in user's Uid, and only
            // among the first 20 comments returned.
            Assert.Contains(listed.Content.Data.List, c => c.Content == "一条新评论" && c.UserInfo.Uid == user.Uid);
        }

        [Fact]
        public async Task ListCacheKeepsWhatWasSaved()
        {
            // Items fetched from the API give the cache real objects to store.
            var tings = (await new DataService().GetTingRecommend(0, 3)).Content.Data.List;

            await CacheManager.SetMainTingRecommend(tings);
            var cached = await CacheManager.GetMainTingRecommend();

            // Assert.Equal on sequences compares element by element, so the cache must keep the
            // order as well as the items.
            Assert.Equal(tings.Select(t => t.PlayInfo.TingId), cached.Select(t => t.PlayInfo.TingId));
        }

        [Fact]
        public async Task DownloadRecordIsStoredFoundAndRemoved()
        {
            var service = new TingDownloadService(new SQLitePlatformWinRT());
            var playInfo = new PlayInfo { TingId = "9001", Title = "下载测试", MusicUrl = "http://static.telrotec.me/audio/9001.wav" };
            var record = new TingDownload
            {
                TingId = "9001",
                Title = playInfo.Title,
                RequestUrl = playInfo.MusicUrl,
                Guid = System.Guid.NewGuid(),
                State = (int)BackgroundTransferStatus.Running,
                TingJson = JsonConvert.SerializeObject(playInfo)
            };
            // Both service classes take the same record through insert, completion and removal,
            // and each call must touch exactly one row. record.Id is read only after
            // InsertDownload.
            foreach (var other in new ITingDownloadService[] { service, new TingDownloadService0(new SQLitePlatformWinRT()) })
            {
                other.InsertDownload(record);
                Assert.Equal(1, other.CompleteDownloaded(record.Id, "/local/Tings/9001.wav"));
                Assert.Equal(1, other.RemoveDownloadByTingId("9001"));
            }
            // The loop left the record removed, so it is inserted again for the checks below.
            service.InsertDownload(record);

            Assert.True(service.DownloadExists("9001"));
            Assert.Contains(service.GetUnfinishedDownloadInfos(), d => d.TingId == "9001" && d.Title == "下载测试");

            service.UpdateDownloadState("9001", BackgroundTransferStatus.Completed, "/local/Tings/9001.wav");
            var stored = service.GetTingInfosByTingId(new List<string> { "9001" }).Single();
            // After completion, the stored play info carries the local path in place of the remote
            // MusicUrl.
            Assert.Equal("/local/Tings/9001.wav", stored.MusicUrl);
            Assert.DoesNotContain(service.GetUnfinishedDownloadInfos(), d => d.TingId == "9001");

            Assert.Equal(1, service.DeleteDownload("9001"));
            Assert.False(service.DownloadExists("9001"));
            Assert.True(await DatabaseClosed("TingDownload.db"));
        }

        [Fact]
        public async Task ArticleIsCachedAndReadBack()
        {
            var service = new TingArticleService(new SQLitePlatformWinRT());

            service.Insert(new TingArticle { Url = "http://static.telrotec.me/page/t103.html", Html = "<p>正文</p>" });

            Assert.Equal("<p>正文</p>", service.Get("http://static.telrotec.me/page/t103.html").Html);
            // A URL that was never inserted yields null.
            Assert.Null(service.Get("http://static.telrotec.me/page/none.html"));
            Assert.True(await DatabaseClosed("TingArticle.db"));
        }
    }
}
