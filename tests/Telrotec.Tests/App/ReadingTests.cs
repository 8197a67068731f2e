/*
 * Drives the running app end to end through its reading screens. Each test navigates on the UI
 * thread, waits for a given view and view-model pair to become the current page, polls that view
 * model until its asynchronously loaded data arrives, and checks it against services resolved from
 * the IoC container or against the cache manager. Every test runs against one shared app, so each
 * first returns to the main page and sets up any sign-in state it depends on. OpenArticle is also
 * used by the sharing and writing tests to reach an article page the way a tap on a read item
 * does.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Read;
using Telrotec.Domain.Service;
using Telrotec.Utility;
using Telrotec.ViewModels;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.Life;
using Telrotec.ViewModels.Reading;
using Telrotec.Views;
using Telrotec.Views.Common;
using Telrotec.Views.Life;
using Telrotec.Views.Reading;
using Windows.System;
using Windows.UI.Xaml.Input;
using Xunit;

namespace Telrotec.Tests.App
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other, which matters here
    /// because every class in it moves the same frame and the same signed-in user.
    /// </summary>
    [Collection("phone app")]
    public class ReadingTests
    {
        /// <summary>
        /// Upper bound for every polling wait below; WaitFor's result is asserted true, so a
        /// condition still false at the limit fails the test.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// An article, opened as a tap on a read item opens it.
        /// </summary>
        internal static async Task<ArticleDetailViewModel> OpenArticle(string contentId)
        {
            // Starting from the main page means the navigation works whatever page the previous
            // test left open.
            await PhoneApp.BackToMainPage();
            // Raises the same navigation event a read-item tap raises, with only ContentId filled
            // in, on the UI thread because it changes the frame.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2ReadDatail(new ReadItem { ContentId = contentId }));
            var article = await PhoneApp.WaitForPage<ArticleDetailView, ArticleDetailViewModel>();
            // The page appears before its paragraphs load, so the view model is returned only once
            // at least one paragraph exists; an article that never loads fails here rather than in
            // the caller.
            Assert.True(await TestAppData.WaitFor(() => article.Paragraphs.Count > 0, Wait));
            return article;
        }

        [Fact]
        public async Task AnArticleFromTheReadTabShowsItsParagraphsAndLinksAndKeepsAFavourite()
        {
            // A signed-in user is needed because the favourite state read and toggled below
            // belongs to that user's auth.
            await PhoneApp.SignIn("demo@telrotec.me");
            var main = await PhoneApp.BackToMainPage();
            // Selecting index 1 on the main page is what makes ReadRecommends load; the wait below
            // looks for item a2 among them.
            await PhoneApp.OnUIThread(() => main.SelectedIndex = 1);
            Assert.True(await TestAppData.WaitFor(() => main.ReadRecommends.Any(r => r.ContentId == "a2"), Wait));
            await PhoneApp.OnUIThread(() => main.ReadRecommendTapped(main.ReadRecommends.First(r => r.ContentId == "a2")));
            var article = await PhoneApp.WaitForPage<ArticleDetailView, ArticleDetailViewModel>();
            Assert.True(await TestAppData.WaitFor(() => article.Paragraphs.Count == 4, Wait));
            // The first paragraph must carry this exact text from the test data.
            Assert.Equal("在路上。", article.Paragraphs[0].Content);

            // The stored state is read before toggling, so the test holds whichever state an
            // earlier run left; a Fav of 1 counts as favourited.
            var wasFav = (await IoC.Get<ICommonService>().GetIfLikeFav(PhoneApp.Users.User.Auth, "a2")).Content.Data.Fav == 1;
            Assert.True(await TestAppData.WaitFor(() => article.IsFav == wasFav, Wait));
            await PhoneApp.OnUIThread(() => article.Favorite());
            Assert.True(await TestAppData.WaitFor(() => article.IsFav != wasFav, Wait));
            // Reading the flag back from the service checks that the toggle was stored, not only
            // shown: IsFav true must be stored as 1 and false as 0.
            var stored = await IoC.Get<ICommonService>().GetIfLikeFav(PhoneApp.Users.User.Auth, "a2");
            Assert.Equal(article.IsFav ? 1 : 0, stored.Content.Data.Fav);

            // The last paragraph is used as the link; following it must open the web view page on
            // the linked page's address.
            var link = article.Paragraphs.Last();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2Link(link));
            var page = await PhoneApp.WaitForPage<WebViewView, WebViewViewModel>();
            Assert.Equal("http://static.telrotec.me/page/a3.html", page.Url);
            // Launcher.Launched lists the URIs launched so far, and the newest must be exactly the
            // page's Url; LastOrDefault keeps the poll from throwing while the list is still
            // empty.
            await PhoneApp.OnUIThread(() => page.OpenWithIe());
            Assert.True(await TestAppData.WaitFor(() => Launcher.Launched.LastOrDefault()?.OriginalString == page.Url, Wait));
        }

        [Fact]
        public async Task ASecondVisitReadsTheArticleFromTheCache()
        {
            // The first visit is what writes the article into the cache, which the NotNull check
            // confirms.
            await OpenArticle("a5");
            var cached = await CacheManager.GetArticle("a5");
            Assert.NotNull(cached);

            // The cached HTML is replaced by one paragraph of known text, so the second visit can
            // only pass Single and the text check if it was built from the cache and not from the
            // server.
            cached.Html = "<p>缓存里的文字</p>";
            await CacheManager.SetArticle("a5", cached);
            var article = await OpenArticle("a5");
            Assert.Equal("缓存里的文字", article.Paragraphs.Single().Content);
        }

        [Fact]
        public async Task AnAlbumListsItsArticlesAndItsCommentsAndSharesItselfAfterAnArticleWasLeft()
        {
            var main = await PhoneApp.BackToMainPage();
            // Index 1 of the read section loads ReadAlbums; the first album is then opened.
            await PhoneApp.OnUIThread(() => main.ReadSelectedIndex = 1);
            Assert.True(await TestAppData.WaitFor(() => main.ReadAlbums.Count > 0, Wait));
            await PhoneApp.OnUIThread(() => main.ReadAlbumTapped(main.ReadAlbums[0]));
            var album = await PhoneApp.WaitForPage<ReadAlbumDetailView, ReadAlbumDetailViewModel>();
            // Articles and AlbumInfo load separately, so one wait covers both, with the
            // null-conditional guarding AlbumInfo until it arrives.
            Assert.True(await TestAppData.WaitFor(() => album.Articles.Count == 3 && album.AlbumInfo?.Title == "慢生活", Wait));

            // The second article of the album is expected to be a2.
            await PhoneApp.OnUIThread(() => album.Nav2ReadDatail(album.Articles[1]));
            var article = await PhoneApp.WaitForPage<ArticleDetailView, ArticleDetailViewModel>();
            Assert.Equal("a2", article.ContentId);
            // Going back makes the album page current again; the share below checks the album
            // still shares its own title after an article page was opened and left.
            await PhoneApp.OnUIThread(() => PhoneApp.Frame.GoBack());
            // Shows is started before the share item is tapped and awaited afterwards, because the
            // message only appears once a share target is chosen.
            var shown = PhoneApp.Shows("[share] 慢生活 | ", () => album.Share());
            await PhoneApp.TapShareItem("其他");
            Assert.True(await shown);

            // The album's comment page is expected to load exactly two comments from the test
            // data.
            await PhoneApp.OnUIThread(() => album.Comment());
            var comments = await PhoneApp.WaitForPage<ReadAlbumCommentView, ReadAlbumCommentViewModel>();
            Assert.True(await TestAppData.WaitFor(() => comments.Items.Count == 2, Wait));
        }

        [Fact]
        public async Task ACategoryListsAndKeepsItsOwnArticles()
        {
            var main = await PhoneApp.BackToMainPage();
            await PhoneApp.OnUIThread(() => main.ReadSelectedIndex = 2);
            // At least two categories are needed because the loop checks the first two, so a
            // detail page still showing the previous category's list would fail the second pass.
            Assert.True(await TestAppData.WaitFor(() => main.ReadCategories.Count > 1, Wait));
            foreach (var category in main.ReadCategories.Take(2))
            {
                // The expected ids for this category are fetched straight from the service, with
                // the arguments 0 and 25.
                var expected = (await IoC.Get<IReadService>().GetReadCategoryDetail(category.Type, 0, 25)).Content.Data.List.Select(r => r.ContentId);
                // Returning to the main page on each pass makes every category tap start from the
                // same page.
                await PhoneApp.BackToMainPage();
                await PhoneApp.OnUIThread(() => main.ReadCategoriesTapped(category));
                var detail = await PhoneApp.WaitForPage<ReadCategoryDetailView, ReadCategoryDetailViewModel>();
                Assert.True(await TestAppData.WaitFor(() => detail.ReadItems.Count > 0, Wait));
                // Assert.Equal on sequences compares item by item, so the page must list the same
                // ids in the same order.
                Assert.Equal(expected, detail.ReadItems.Select(r => r.ContentId));
                // The list must also be cached under the category type as a string; .Result blocks
                // inside the polled condition, and SequenceEqual again requires the same order.
                Assert.True(await TestAppData.WaitFor(() => CacheManager.GetReadCategory(category.Type.ToString()).Result.Select(r => r.ContentId).SequenceEqual(expected), Wait));
            }
        }

        [Fact]
        public async Task HotAndNewWritingAreListed()
        {
            await PhoneApp.BackToMainPage();
            // The "hot_write" key opens the hot article page, whose first list must load before
            // the second is selected.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("hot_write"));
            var hot = await PhoneApp.WaitForPage<HotArticleView, HotArticleViewModel>();
            Assert.True(await TestAppData.WaitFor(() => hot.HotFragments.Count > 0, Wait));
            await PhoneApp.OnUIThread(() => hot.SelectedIndex = 1);
            // Waiting for equal counts and then requiring different ids checks that the second
            // list is loaded on its own, not copied from the first.
            Assert.True(await TestAppData.WaitFor(() => hot.NewFragments.Count == hot.HotFragments.Count, Wait));
            Assert.NotEqual(hot.HotFragments.Select(f => f.ContentId), hot.NewFragments.Select(f => f.ContentId));
        }

        [Fact]
        public async Task TheLifeLabIsListed()
        {
            await PhoneApp.BackToMainPage();
            // TapTabItem picks an item by its label from the main page's discover items.
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "生活馆");
            var life = await PhoneApp.WaitForPage<LifeHomeView, LifeHomeViewModel>();
            Assert.True(await TestAppData.WaitFor(() => life.Items.Count > 0, Wait));
            // Item a3 must be among the loaded items.
            Assert.Contains(life.Items, f => f.ContentId == "a3");
        }

        [Fact]
        public async Task ACommentNeedsSignInAndTextThenIsListedAfterPublishing()
        {
            await PhoneApp.BackToMainPage();
            // Logging out first makes the sign-in check below independent of earlier tests.
            PhoneApp.Users.Logout();
            var article = await OpenArticle("a4");
            await PhoneApp.OnUIThread(() => article.Comment());
            var comments = await PhoneApp.WaitForPage<CommentView, CommentViewModel>();
            // While signed out, AddComment must only show a message instead of opening the publish
            // page.
            Assert.True(await PhoneApp.Shows("你还没有登陆哦", () => comments.AddComment()));

            // The user is set from a direct login call instead of through the UI, so the open
            // comment page stays current for the next AddComment.
            PhoneApp.Users.User = (await IoC.Get<IDataService>().Login("demo@telrotec.me", "123456")).Content.Data;
            await PhoneApp.OnUIThread(() => comments.AddComment());
            var publish = await PhoneApp.WaitForPage<PublishCommentView, PublishCommentViewModel>();
            // Publishing with no text must show a message and leave the publish page in the frame.
            Assert.True(await PhoneApp.Shows("评论内容不能为空", () => publish.Publish()));
            Assert.IsType<PublishCommentView>(PhoneApp.Frame.Content);

            publish.Text = "写得真好";
            await PhoneApp.OnUIThread(() => publish.Publish());
            // After publishing, the app goes back to the same comment page, whose view model is
            // refreshed so the new comment is fetched.
            await PhoneApp.WaitForPage<CommentView, CommentViewModel>();
            await PhoneApp.OnUIThread(() => comments.RequestItem("Refresh"));
            // The new comment must carry both the text and a user id of 1.
            Assert.True(await TestAppData.WaitFor(() => comments.Items.Any(c => c.Content == "写得真好" && c.UserInfo.Uid == 1), Wait));
        }

        [Fact]
        public async Task ATingFoundBySearchOpensItsComments()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("search"));
            var search = await PhoneApp.WaitForPage<SearchView, SearchViewModel>();
            search.Text = "晚安";
            // SelectedIndex is set in the same UI callback before Search, so the search runs with
            // index 1 selected and fills Tings.
            await PhoneApp.OnUIThread(() => { search.SelectedIndex = 1; search.Search(); });
            Assert.True(await TestAppData.WaitFor(() => search.Tings.Count > 0, Wait));

            var ting = search.Tings.First();
            // The handler takes a tap argument, so a fresh TappedRoutedEventArgs is passed.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.TingComment(ting, new TappedRoutedEventArgs()));
            var comments = await PhoneApp.WaitForPage<CommentView, CommentViewModel>();
            // The comment page must open for the ting that was tapped.
            Assert.Equal(ting.TingContentId, comments.ContentId);
            Assert.True(await TestAppData.WaitFor(() => comments.Items.Count > 0, Wait));
            // One comment fetched without auth from offset 0 gives the expected first item, so the
            // page must show comments in the service's order.
            var first = await IoC.Get<ICommonService>().GetComment(null, ting.TingContentId, 0, 1);
            Assert.Equal(first.Content.Data.List[0].ContentId, comments.Items[0].ContentId);
        }

        [Fact]
        public async Task CommentsArePagedWithoutOverlapOrLoss()
        {
            await PhoneApp.BackToMainPage();
            // The comment page is opened for a ting id directly; its first load must hold exactly
            // 20 comments.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.TingComment(new PlayInfo { TingContentId = "t101" }));
            var comments = await PhoneApp.WaitForPage<CommentView, CommentViewModel>();
            Assert.True(await TestAppData.WaitFor(() => comments.Items.Count == 20, Wait));
            await PhoneApp.OnUIThread(() => comments.RequestItem("Load"));
            // Load appends the next page, and IsLoading must be false so the comparison below sees
            // the finished list.
            Assert.True(await TestAppData.WaitFor(() => comments.Items.Count > 20 && !comments.Items.IsLoading, Wait));

            // Up to 100 comments in one call give the reference; an in-order equality with the two
            // loaded pages fails on any repeated, skipped or reordered comment.
            var all = await IoC.Get<ICommonService>().GetComment(null, "t101", 0, 100);
            Assert.Equal(all.Content.Data.List.Select(c => c.ContentId), comments.Items.Select(c => c.ContentId));
        }

        [Fact]
        public async Task TheAuthorDeletesTheirOwnArticle()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            var article = await OpenArticle("a12");
            // IsMySelf turns true only once the article's author is known to be the signed-in
            // user, and Delete is called only after that.
            Assert.True(await TestAppData.WaitFor(() => article.IsMySelf, Wait));

            await PhoneApp.OnUIThread(() => article.Delete());
            // A successful delete leaves the article and returns to the main page.
            await PhoneApp.WaitForPage<Telrotec.Views.MainView, Telrotec.ViewModels.MainViewModel>();
            var gone = await IoC.Get<IWriteService>().GetArticle(PhoneApp.Users.User.Auth, "a12");
            // A Result of 1 marks a successful call, as the delete check in the writing tests
            // shows, so any other result here means the article can no longer be fetched.
            Assert.NotEqual(1, gone.Content.Result);
        }
    }
}
