/*
 * Exercises the writing side of the shared running app: the fragment timeline and posting to it,
 * the write home, drafts and editing articles. Tests act through view models on the UI thread,
 * then check the result both in the app and on the server, through IoC services or by reading the
 * timeline over HTTP with LatestFragment. Posted fragments and drafts are deleted again where a
 * test creates them, so later counts stay stable. Signed-in users differ by test, so each signs in
 * itself before writing.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using Newtonsoft.Json.Linq;
using Telrotec.Domain.Interface;
using Telrotec.Utility;
using Telrotec.ViewModels;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.Write;
using Telrotec.Views;
using Telrotec.Views.Common;
using Telrotec.Views.Write;
using Windows.Phone.UI.Input;
using Windows.Storage;
using Windows.UI.Popups;
using Xunit;

namespace Telrotec.Tests.App
{
    [Collection("phone app")]
    public class WritingTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Signs in, opens the fragment list and waits until it holds items and is not refreshing,
        /// so callers start from a settled list.
        /// </summary>
        private static async Task<FragmentListViewModel> OpenTimeline()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "碎片");
            var timeline = await PhoneApp.WaitForPage<FragmentListView, FragmentListViewModel>();
            Assert.True(await TestAppData.WaitFor(() => timeline.Fragments.Count > 0 && !timeline.Fragments.IsRefreshing, Wait));
            return timeline;
        }

        private static async Task<FragmentAddViewModel> OpenFragmentAdd()
        {
            // The "add_fragment" key opens the page for a new fragment.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("add_fragment"));
            return await PhoneApp.WaitForPage<FragmentAddView, FragmentAddViewModel>();
        }

        /// <summary>
        /// The newest fragment on ApiServer, as its timeline lists it.
        /// </summary>
        private static async Task<JToken> LatestFragment(HttpClient http)
        {
            // Posts limit=1 as form data and returns the first element of data.list; an empty list
            // makes the indexing throw.
            var list = JObject.Parse(await (await http.PostAsync("https://api.telrotec.example/timeline/list", new FormUrlEncodedContent(new[] { new System.Collections.Generic.KeyValuePair<string, string>("limit", "1") }))).Content.ReadAsStringAsync());
            return list["data"]["list"][0];
        }

        [Fact]
        public async Task TheTimelineIsPagedByTheLastTimeWithoutOverlapOrLoss()
        {
            var timeline = await OpenTimeline();
            // The first page holds exactly 20 fragments.
            Assert.Equal(20, timeline.Fragments.Count);
            await PhoneApp.OnUIThread(() => timeline.RequestFragment("Load"));
            Assert.True(await TestAppData.WaitFor(() => timeline.Fragments.Count > 20 && !timeline.Fragments.IsLoading, Wait));

            var times = timeline.Fragments.Select(f => f.AddTime).ToList();
            // Times must be in descending order and the ids all distinct, so the page loaded after
            // the last time neither repeats nor reorders fragments.
            Assert.Equal(times.OrderByDescending(t => t), times);
            Assert.Equal(times.Count, timeline.Fragments.Select(f => f.ContentId).Distinct().Count());
        }

        [Fact]
        public async Task AFragmentWithAPickedPictureIsPostedAndTheTimelineRefreshes()
        {
            var timeline = await OpenTimeline();
            var add = await OpenFragmentAdd();
            // The picture path is kept to compare the uploaded bytes later.
            var picture = AccountTests.PickedPicture();
            await PhoneApp.OnUIThread(() => add.ChangeImage());
            Assert.True(await TestAppData.WaitFor(() => add.FirstImage != null, Wait));
            // The second heart is expected to be stored as timeline_color c2.
            add.SelectedItem = add.Hearts[1];
            add.Content = "今天的云很好看";
            await PhoneApp.OnUIThread(() => add.Publish());

            await PhoneApp.WaitForPage<FragmentListView, FragmentListViewModel>();
            // Publishing returns to the timeline, which must refresh with the new content first.
            Assert.True(await TestAppData.WaitFor(() => timeline.Fragments.FirstOrDefault()?.Content == "今天的云很好看", Wait));
            using (var http = new HttpClient())
            {
                var posted = await LatestFragment(http);
                Assert.Equal(("今天的云很好看", "c2"), ((string)posted["content"], (string)posted["timeline_color"]));
                // The uploaded image must match the picked file byte for byte.
                Assert.Equal(File.ReadAllBytes(picture), await http.GetByteArrayAsync((string)posted["firstimage"]));

                // Deleting the fragment keeps the server's timeline unchanged for later tests;
                // afterwards the newest fragment must be a different one.
                var deleted = await IoC.Get<IFragmentService>().DeleteFragment(PhoneApp.Users.User.Auth, (string)posted["contentid"]);
                Assert.Equal(1, deleted.Content.Result);
                Assert.NotEqual((string)posted["contentid"], (string)(await LatestFragment(http))["contentid"]);
            }
        }

        [Fact]
        public async Task APostOver300CharactersIsRefusedAndACancelledPickLeavesNoPicture()
        {
            await OpenTimeline();
            var add = await OpenFragmentAdd();
            // With the environment variable cleared, the pick reports cancellation, which is what
            // the message below checks.
            Environment.SetEnvironmentVariable("TELROTEC_PICKED_FILE", null);
            Assert.True(await PhoneApp.Shows("-> cancelled", () => add.ChangeImage()));
            // An empty UI callback lets queued work finish, so FirstImage is checked after any
            // late update.
            await PhoneApp.OnUIThread(() => { });
            Assert.Null(add.FirstImage);

            // 301 characters is one over the limit the message states.
            add.Content = new string('字', 301);
            Assert.True(await PhoneApp.Shows("内容不能超过300个字符", () => add.Publish()));
            // NextAnswer chooses cancel in the leave-confirmation dialog, so the back press must
            // keep the add page in the frame.
            MessageDialog.NextAnswer = "取消";
            Assert.True(await PhoneApp.Shows("您编写的内容未发表，确定要离开吗", () => HardwareButtons.PressBack()));
            Assert.IsType<FragmentAddView>(PhoneApp.Frame.Content);
        }

        [Fact]
        public async Task APhotoTakenIsStoredInThePicturesAndPostedWithTheFragment()
        {
            await OpenTimeline();
            var add = await OpenFragmentAdd();
            await PhoneApp.OnUIThread(() => add.CameraCapture());
            var camera = await PhoneApp.WaitForPage<CameraCaptureView, CameraCaptureViewModel>();
            await PhoneApp.OnUIThread(() => camera.TakePicture());

            // The same view model must come back after the capture, so the content set before is
            // kept and the photo lands on it.
            Assert.Same(add, await PhoneApp.WaitForPage<FragmentAddView, FragmentAddViewModel>());
            Assert.True(await TestAppData.WaitFor(() => add.FirstImage != null, Wait));
            var pictures = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Pictures");
            // The newest newPic*.jpg by write time is the photo just taken; its first two bytes
            // must be the JPEG start-of-image marker.
            var photo = File.ReadAllBytes(Directory.GetFiles(pictures, "newPic*.jpg").OrderBy(File.GetLastWriteTimeUtc).Last());
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, photo.Take(2));
            add.Content = "拍下的窗外";
            await PhoneApp.OnUIThread(() => add.Publish());
            await PhoneApp.WaitForPage<FragmentListView, FragmentListViewModel>();
            using (var http = new HttpClient())
            {
                var posted = await LatestFragment(http);
                Assert.Equal("拍下的窗外", (string)posted["content"]);
                Assert.Equal(photo, await http.GetByteArrayAsync((string)posted["firstimage"]));
            }
        }

        [Fact]
        public async Task TheWriteHomeListsItsCategoriesAndATitleTapOpensOne()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "写作");
            var home = await PhoneApp.WaitForPage<WriteHomeView, WriteHomeViewModel>();
            Assert.True(await TestAppData.WaitFor(() => home.Items.Count == 4, Wait));
            // The four categories must come in this order.
            Assert.Equal(new[] { "wordcard", "feeling", "create", "note" }, home.Items.Select(i => i.Postsfrom));

            var feeling = home.Items[1];
            // A title tap inserts the category's SubItem right after it at index 2, and a second
            // tap removes it, bringing the count back to four.
            await PhoneApp.OnUIThread(() => home.WriteCategoryTitleTapped(feeling));
            Assert.Equal(feeling.SubItem, home.Items[2]);
            Assert.Equal("这期知觉，说说失望。", home.Items[2].Content);
            await PhoneApp.OnUIThread(() => home.WriteCategoryTitleTapped(feeling));
            Assert.Equal(4, home.Items.Count);
        }

        [Fact]
        public async Task ADraftSavedFromANewPieceIsListedThenDeleted()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.TapTabItem(r => r.MainMeItem, "草稿");
            var drafts = await PhoneApp.WaitForPage<MyDraftView, MyDraftViewModel>();
            // The draft count is taken from the service, with the arguments 0 and 50, before
            // anything is saved.
            var before = (await IoC.Get<IDraftService>().GetList(PhoneApp.Users.User.Auth, 0, 50)).Content.Data.List.Count;
            Assert.True(await TestAppData.WaitFor(() => drafts.Drafts.Count == before && !drafts.Drafts.IsRefreshing, Wait));

            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "写作");
            var home = await PhoneApp.WaitForPage<WriteHomeView, WriteHomeViewModel>();
            Assert.True(await TestAppData.WaitFor(() => home.Items.Count == 4, Wait));
            await PhoneApp.OnUIThread(() => home.Nav2WriteNew(home.Items[1]));
            var piece = await PhoneApp.WaitForPage<WriteNewView, WriteNewViewModel>();
            piece.Title = "写给夏天";
            piece.Content = "";
            // Empty content must be refused without creating a draft, so DraftId stays empty and
            // the server count is unchanged.
            Assert.True(await PhoneApp.Shows("标题和内容不能为空", () => piece.Publish()));
            Assert.True(string.IsNullOrEmpty(piece.DraftId));
            Assert.Equal(before, (await IoC.Get<IDraftService>().GetList(PhoneApp.Users.User.Auth, 0, 50)).Content.Data.List.Count);
            piece.Content = "蝉鸣很长。";
            await PhoneApp.OnUIThread(() => piece.Save());
            // Save must set a DraftId, and the already open drafts view model must update to one
            // more item.
            Assert.True(await TestAppData.WaitFor(() => !string.IsNullOrEmpty(piece.DraftId), Wait));
            Assert.True(await TestAppData.WaitFor(() => drafts.Drafts.Count == before + 1, Wait));

            var saved = drafts.Drafts.Single(d => d.DraftId == piece.DraftId);
            // PostFrom comes from the category the new piece was opened from.
            Assert.Equal(("写给夏天", "蝉鸣很长。", "feeling"), (saved.Title, saved.Content, saved.PostFrom));
            await PhoneApp.OnUIThread(() => drafts.DeleteDraft(saved));
            Assert.True(await TestAppData.WaitFor(() => drafts.Drafts.Count == before, Wait));
            var listed = await IoC.Get<IDraftService>().GetList(PhoneApp.Users.User.Auth, 0, 50);
            Assert.DoesNotContain(listed.Content.Data.List, d => d.DraftId == saved.DraftId);
        }

        [Fact]
        public async Task ADraftOpensForEditingAndIsPublished()
        {
            await PhoneApp.SignIn("su@telrotec.me");
            // The draft is saved through the service, and its Content.Data is the new draft id.
            var draft = await IoC.Get<IDraftService>().Save(PhoneApp.Users.User.Auth, "秋天", "落叶。", null, null, "w2", "feeling");
            await PhoneApp.TapTabItem(r => r.MainMeItem, "草稿");
            var drafts = await PhoneApp.WaitForPage<MyDraftView, MyDraftViewModel>();
            Assert.True(await TestAppData.WaitFor(() => drafts.Drafts.Any(d => d.DraftId == draft.Content.Data), Wait));

            await PhoneApp.OnUIThread(() => drafts.DraftTapped(drafts.Drafts.Single(d => d.DraftId == draft.Content.Data)));
            var edit = await PhoneApp.WaitForPage<WriteEditView, WriteEditViewModel>();
            Assert.Equal(("秋天", "落叶。"), (edit.Title, edit.Content));
            edit.Content = "落叶，一层一层。";
            await PhoneApp.OnUIThread(() => edit.Publish());
            await PhoneApp.WaitForPage<MyDraftView, MyDraftViewModel>();

            var latest = await IoC.Get<IWriteService>().GetNew(0, 1);
            // The newest article must carry the draft's title, the edited content and author id 3.
            Assert.Equal(("秋天", "落叶，一层一层。", 3), (latest.Content.Data.List[0].Title, latest.Content.Data.List[0].Content, latest.Content.Data.List[0].UserInfo.Uid));
        }

        [Fact]
        public async Task TheAuthorsEditOfTheirArticleChangesItInPlace()
        {
            await PhoneApp.SignIn("su@telrotec.me");
            // Total is read before editing, so an edit that published a new article instead of
            // changing this one would raise it.
            var articles = (await IoC.Get<IWriteService>().GetNew(0, 1)).Content.Data.Total;
            var article = await ReadingTests.OpenArticle("a11");
            Assert.True(await TestAppData.WaitFor(() => article.IsMySelf, Wait));
            await PhoneApp.OnUIThread(() => article.Edit());
            var edit = await PhoneApp.WaitForPage<WriteEditView, WriteEditViewModel>();
            edit.Content = "初夏，风很轻。";
            await PhoneApp.OnUIThread(() => edit.Publish());
            // Publishing an edit of an existing article returns to its article page.
            await PhoneApp.WaitForPage<Telrotec.Views.Reading.ArticleDetailView, Telrotec.ViewModels.Reading.ArticleDetailViewModel>();

            var edited = (await IoC.Get<IWriteService>().GetArticle(null, "a11")).Content.Data;
            // The title must stay as it was while the content changes.
            Assert.Equal(("初夏", "初夏，风很轻。"), (edited.Title, edited.Content));
            Assert.Equal(articles, (await IoC.Get<IWriteService>().GetNew(0, 1)).Content.Data.Total);
        }
    }
}
