/*
 * Exercises the phone app end to end, one user journey per test: each test starts from the main
 * page or a sign-in through PhoneApp, drives the app by calling view models and app events on the
 * UI thread, and waits for the expected page and view model. Data loaded after navigation is
 * polled with TestAppData.WaitFor until a condition holds or the shared timeout passes. Many tests
 * then read the same data back through the services from IoC to check the server side, not just
 * the screen. All tests share one running app, its frame and its signed-in user, so each one sets
 * up its own starting point first.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Telrotec.Controls;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Helpers;
using Telrotec.Utility;
using Telrotec.ViewModels;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.Group;
using Telrotec.ViewModels.Me;
using Telrotec.ViewModels.Message;
using Telrotec.ViewModels.UserProfile;
using Telrotec.Views;
using Telrotec.Views.Common;
using Telrotec.Views.Group;
using Telrotec.Views.Message;
using Telrotec.Views.Me;
using Telrotec.Views.UserProfile;
using Windows.Media.Playback;
using Windows.Phone.UI.Input;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Xunit;

namespace Telrotec.Tests.App
{
    /// <summary>
    /// xUnit never runs two tests of one collection in parallel; these tests all move the same
    /// frame and change the same signed-in user, so they must run one at a time.
    /// </summary>
    [Collection("phone app")]
    public class AccountTests
    {
        /// <summary>
        /// Upper bound for every poll; each WaitFor result is passed to Assert.True, so a condition
        /// still false after ten seconds fails the test rather than letting it hang.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// The profile of a user, as a tap on the user opens it.
        /// </summary>
        private static async Task<UserProfileViewModel> OpenProfile(int uid)
        {
            // Starting from the main page gives the tap the same frame and back stack in every
            // test that calls this.
            await PhoneApp.BackToMainPage();
            // The user is read from the service with the current token, or null when nobody is
            // signed in, so the tap gets a real UserInfo for the uid instead of one built by hand.
            var user = (await IoC.Get<IUserService>().GetUserProfile(PhoneApp.Users.User?.Auth, uid)).Content.Data.UserInfo;
            // The tap navigates the frame, so it has to run on the UI thread.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.UserItemTap(user));
            var profile = await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
            // The page can appear before its data; UserInfo is null until loaded, hence the ?. and
            // the wait for the requested uid before the view model is returned.
            Assert.True(await TestAppData.WaitFor(() => profile.UserProfile.UserInfo?.Uid == uid, Wait));
            return profile;
        }

        /// <summary>
        /// A picture for the file picker stand-in to hand back.
        /// </summary>
        internal static string PickedPicture()
        {
            // A fixed name in the temp folder, so each call overwrites the same file instead of
            // adding new ones.
            var path = Path.Combine(Path.GetTempPath(), "telrotec-picked.png");
            File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg=="));
            // Callers set this before calling ChangeImage, which is how the picker in the app
            // learns which file to return.
            Environment.SetEnvironmentVariable("TELROTEC_PICKED_FILE", path);
            return path;
        }

        [Fact]
        public async Task LoginFromTheMeTabChecksThePasswordThenOpensTheOwnProfile()
        {
            await PhoneApp.BackToMainPage();
            // Signing out first makes the avatar entry of the Me tab lead to the login page rather
            // than to a profile.
            PhoneApp.Users.Logout();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("my_avatar"));
            var login = await PhoneApp.WaitForPage<LoginView, LoginViewModel>();
            login.Email = "demo@telrotec.me";
            login.Password = "654321";
            // A wrong password must raise the error dialog and leave nobody signed in.
            Assert.True(await PhoneApp.Shows("邮箱或密码错误", () => login.Login()));
            Assert.False(PhoneApp.Users.IsLog);

            login.Password = "123456";
            // Login is called on the UI thread here because success navigates back to the main
            // page.
            await PhoneApp.OnUIThread(() => login.Login());
            await PhoneApp.WaitForPage<MainView, MainViewModel>();
            // The demo account is uid 1; later tests rely on this when they look for uid 1 among
            // fans.
            Assert.Equal(1, PhoneApp.Users.User.Uid);

            // The same navigation as before the login now opens the user's own profile, since a
            // user is signed in.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("my_avatar"));
            var profile = await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
            // IsMyself is an int flag, and the wait also checks the uid so it cannot pass on
            // another user's profile.
            Assert.True(await TestAppData.WaitFor(() => profile.UserProfile.IsMyself == 1 && profile.UserProfile.UserInfo.Uid == 1, Wait));
        }

        [Fact]
        public async Task RegistrationWithAPictureSignsTheNewUserInAndATakenEmailIsRefused()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("registe"));
            var registe = await PhoneApp.WaitForPage<RegisteView, RegisteViewModel>();
            registe.UserName = "新朋友";
            registe.Email = "demo@telrotec.me";
            registe.Password = "secret7";
            // The first attempt reuses the demo account's email and must be refused with a dialog
            // before any picture is picked.
            Assert.True(await PhoneApp.Shows("该邮箱已注册", () => registe.Registe()));

            PickedPicture();
            await PhoneApp.OnUIThread(() => registe.ChangeImage());
            // Waits until the Icon no longer has a UriSource, which the test takes as the picked
            // picture being shown.
            Assert.True(await TestAppData.WaitFor(() => registe.Icon.UriSource == null, Wait));
            await PhoneApp.OnUIThread(() => registe.GenderCheck("woman"));
            registe.Email = "friend@telrotec.me";
            // The second attempt uses a fresh email; success leads to the main page with the new
            // user signed in.
            await PhoneApp.OnUIThread(() => registe.Registe());
            await PhoneApp.WaitForPage<MainView, MainViewModel>();
            Assert.True(await TestAppData.WaitFor(() => PhoneApp.Users.User?.Uname == "新朋友", Wait));
            // The icon path must point to the upload folder, showing the picked picture went to
            // the server with the registration.
            Assert.Contains("/upload/", PhoneApp.Users.User.Icon);
            // Logging in through the data service, outside the UI, confirms the account was stored
            // with the chosen password; Result 1 is the success value the test expects.
            Assert.Equal(1, (await IoC.Get<IDataService>().Login("friend@telrotec.me", "secret7")).Content.Result);
        }

        [Fact]
        public async Task FollowingAUserChangesTheirFans()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            var profile = await OpenProfile(4);
            // User 4 must start unfollowed, otherwise the two clicks below would test the reverse
            // order.
            Assert.Equal(0, profile.UserProfile.IfStar);

            // Each FollowButtonClick toggles the follow: the first sets IfStar to 1 and must add
            // uid 1 to user 4's fans on the server, the second undoes both.
            await PhoneApp.OnUIThread(() => profile.FollowButtonClick());
            Assert.True(await TestAppData.WaitFor(() => profile.UserProfile.IfStar == 1, Wait));
            var fans = await IoC.Get<IUserService>().GetUserFans(PhoneApp.Users.User.Auth, 4, 0, 20);
            Assert.Contains(fans.Content.Data.List, u => u.Uid == 1);

            await PhoneApp.OnUIThread(() => profile.FollowButtonClick());
            Assert.True(await TestAppData.WaitFor(() => profile.UserProfile.IfStar == 0, Wait));
            fans = await IoC.Get<IUserService>().GetUserFans(PhoneApp.Users.User.Auth, 4, 0, 20);
            Assert.DoesNotContain(fans.Content.Data.List, u => u.Uid == 1);
        }

        [Fact]
        public async Task EditingTheProfileAsksBeforeLeavingUnsavedThenIsSavedAndShownOnTheProfilePage()
        {
            await PhoneApp.SignIn("amu@telrotec.me");
            // The profile view model is kept so that after saving the test can check that this
            // same page picked up the edits.
            var profile = await OpenProfile(6);
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("edit_profile"));
            var edit = await PhoneApp.WaitForPage<ProfileEditView, ProfileEditViewModel>();
            PickedPicture();
            await PhoneApp.OnUIThread(() => edit.ChangeImage());
            // The upload finishes asynchronously, so the wait runs until the edit's Icon holds a
            // server upload path.
            Assert.True(await TestAppData.WaitFor(() => edit.Icon.Contains("/upload/"), Wait));
            edit.Signature = "在路上。";
            await PhoneApp.OnUIThread(() => edit.GenderCheck("woman"));
            // Preselects the answer the next dialog returns; with this one the back press must
            // leave the edit page in place, as the next assertion checks.
            MessageDialog.NextAnswer = "取消";
            // A back press with unsaved changes must ask before leaving.
            Assert.True(await PhoneApp.Shows("还没有保存哦，确定要离开吗", () => HardwareButtons.PressBack()));
            Assert.IsType<ProfileEditView>(PhoneApp.Frame.Content);
            await PhoneApp.OnUIThread(() => edit.Save());

            // Saving returns to the profile page opened at the start.
            await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
            Assert.True(await TestAppData.WaitFor(() => profile.UserProfile.UserInfo.Desc == "在路上。", Wait));
            Assert.Equal(edit.Icon, profile.UserProfile.UserInfo.Icon);
            var stored = (await IoC.Get<IUserService>().GetUserProfile(PhoneApp.Users.User.Auth, 6)).Content.Data.UserInfo;
            // The stored record is compared as one tuple; the test expects the woman choice stored
            // as gender 2 and the uploaded icon kept unchanged.
            Assert.Equal(("在路上。", 2, edit.Icon), (stored.Desc, stored.Gender, stored.Icon));
            // The cached signed-in user is updated too, not only the server record.
            Assert.Equal("在路上。", PhoneApp.Users.User.Desc);
        }

        [Fact]
        public async Task AProfileListOpensAndATingTapPlaysIt()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            var profile = await OpenProfile(2);
            await PhoneApp.OnUIThread(() => profile.Nav2UserTing());
            var tings = await PhoneApp.WaitForPage<UserTingView, UserTingViewModel>();
            Assert.True(await TestAppData.WaitFor(() => tings.Tings.Count > 0, Wait));
            // Every listed ting must belong to user 2, the profile the list was opened from.
            Assert.All(tings.Tings, t => Assert.Equal(2, t.UserInfo.Uid));

            await PhoneApp.OnUIThread(() => tings.TingClick(tings.Tings.Last()));
            await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            // The player is confirmed by the background media player's source, which must equal
            // the tapped ting's music URL.
            Assert.True(await TestAppData.WaitFor(() => BackgroundMediaPlayer.Current.Source == new Uri(tings.Tings.Last().PlayInfo.MusicUrl), Wait));
        }

        [Fact]
        public async Task AProfileOpenedFromAProfilesFansOrByAnAvatarShowsThatUser()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            var profile = await OpenProfile(3);
            // Two rounds, one per tap path: a list item tap for uid 2, then a tap on an avatar
            // control for uid 4.
            foreach (var (uid, tap) in new[] { (2, false), (4, true) })
            {
                // Because profile is replaced at the end of each round, the second round opens the
                // fans of user 2, not of user 3.
                await PhoneApp.OnUIThread(() => profile.Nav2UserFans());
                var fans = await PhoneApp.WaitForPage<UserFansView, UserFansViewModel>();
                Assert.True(await TestAppData.WaitFor(() => fans.Items.Any(u => u.Uid == uid), Wait));
                var fan = fans.Items.First(u => u.Uid == uid);
                await PhoneApp.OnUIThread(() =>
                {
                    // The avatar path raises the control's own Image_OnTapped handler with the fan
                    // as DataContext, as a tap in the list would.
                    if (tap) PhoneApp.Raise(new AvatarControl { DataContext = fan }, "Image_OnTapped", null, new TappedRoutedEventArgs());
                    else PhoneApp.Events.UserItemTap(fan);
                });
                profile = await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
                Assert.True(await TestAppData.WaitFor(() => profile.UserProfile.UserInfo?.Uid == uid, Wait));
            }
        }

        [Fact]
        public async Task HotUsersListAuthorsAndAnchorsAndATapOpensTheProfile()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "热门用户");
            var hot = await PhoneApp.WaitForPage<HotUserView, HotUserViewModel>();
            Assert.True(await TestAppData.WaitFor(() => hot.HotAuthor.Count > 0, Wait));
            // The second index shows anchors; their list is awaited only after switching to it.
            await PhoneApp.OnUIThread(() => hot.SelectedIndex = 1);
            Assert.True(await TestAppData.WaitFor(() => hot.HotAnchorman.Count > 0, Wait));

            var anchor = hot.HotAnchorman.Last();
            // The last anchor is tapped, and the profile must show that anchor's uid.
            await PhoneApp.OnUIThread(() => hot.UserItemTap(anchor));
            var profile = await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
            Assert.True(await TestAppData.WaitFor(() => profile.UserProfile.UserInfo?.Uid == anchor.Uid, Wait));
        }

        /// <summary>
        /// Pages the feed on, seven items a page, until it holds an item that matches.
        /// </summary>
        private static async Task<Fragment> LoadFeedUntil(MomentViewModel moment, Func<Fragment, bool> match)
        {
            // Each pass loads one more page and stops as soon as any fragment matches, or after
            // nine loads; if none matches by then, First below throws and fails the test.
            for (var page = 1; page < 10 && !moment.Fragments.Any(match); page++)
            {
                await PhoneApp.OnUIThread(() => moment.RequestFragment("Load"));
                // Expects seven more items per load: after the first load (page 1) the count must
                // pass 7, so it is at least 14, and after the second it must pass 14; this relies
                // on callers having waited for the first seven.
                Assert.True(await TestAppData.WaitFor(() => moment.Fragments.Count > page * 7, Wait));
            }
            return moment.Fragments.First(match);
        }

        [Fact]
        public async Task TheFeedListsWhatTheFollowedPostedAndATingOpensThePlayer()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.TapTabItem(r => r.MainMeItem, "动态");
            var moment = await PhoneApp.WaitForPage<MomentView, MomentViewModel>();
            // The first page holds exactly seven fragments, which LoadFeedUntil relies on.
            Assert.True(await TestAppData.WaitFor(() => moment.Fragments.Count == 7, Wait));
            // Every fragment must come from uid 1, 2 or 3.
            Assert.All(moment.Fragments, f => Assert.Contains(f.UserInfo.Uid, new[] { 1, 2, 3 }));

            // The first fragment with CType 24 is opened as a topic, and the detail page must show
            // a topic with the same title.
            var topic = moment.Fragments.First(f => f.CType == 24);
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2TopicDetail2(topic));
            var detail = await PhoneApp.WaitForPage<GroupTopicDetailView, GroupTopicDetailViewModel>();
            Assert.True(await TestAppData.WaitFor(() => detail.TopicInfo?.Title == topic.Title, Wait));
            // Going back returns to the feed page, so the same moment view model is used for
            // paging below.
            await PhoneApp.OnUIThread(() => PhoneApp.Frame.GoBack());

            // Ting fragments are those with a non-empty TingContentId; the feed is paged until one
            // turns up.
            var ting = await LoadFeedUntil(moment, f => !string.IsNullOrEmpty(f.TingContentId));
            await PhoneApp.OnUIThread(() => moment.Nav2ArticleDetail(ting));
            await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            Assert.True(await TestAppData.WaitFor(() => BackgroundMediaPlayer.Current.Source == new Uri(ting.PlayInfo.MusicUrl), Wait));
        }

        [Fact]
        public async Task AnArticleLikedFromTheFeedIsCountedOnTheServer()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.TapTabItem(r => r.MainMeItem, "动态");
            var moment = await PhoneApp.WaitForPage<MomentView, MomentViewModel>();
            Assert.True(await TestAppData.WaitFor(() => moment.Fragments.Count == 7, Wait));
            var article = await LoadFeedUntil(moment, f => f.Type == 2);
            // The like count before the tap is stored so the test can expect exactly one more.
            var likes = article.CounterList.Like;

            var tap = new TappedRoutedEventArgs();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.ArticleSupport(article, tap));
            // The handler must mark the tap as handled.
            Assert.True(tap.Handled);
            Assert.True(await TestAppData.WaitFor(() => article.CounterList.Like == likes + 1, Wait));
            // The service must report the article as liked by the signed-in user, not only show
            // the higher count.
            Assert.Equal(1, (await IoC.Get<ICommonService>().GetIfLikeFav(PhoneApp.Users.User.Auth, article.ContentId)).Content.Data.Like);
        }

        [Fact]
        public async Task FollowingFromTheHotUserListThenUnfollowingChangesTheirFans()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "热门用户");
            var hot = await PhoneApp.WaitForPage<HotUserView, HotUserViewModel>();
            // Uid 1 is the signed-in user, so the author chosen must be someone else who is not
            // yet followed.
            Assert.True(await TestAppData.WaitFor(() => hot.HotAuthor.Any(u => u.Uid != 1 && !u.IfStar), Wait));
            var author = hot.HotAuthor.First(u => u.Uid != 1 && !u.IfStar);

            // UserFollowed toggles the follow, so the same call below undoes it; here IfStar is a
            // bool, unlike on the profile page.
            await PhoneApp.OnUIThread(() => PhoneApp.Events.UserFollowed(author, new TappedRoutedEventArgs()));
            Assert.True(await TestAppData.WaitFor(() => author.IfStar, Wait));
            var fans = await IoC.Get<IUserService>().GetUserFans(PhoneApp.Users.User.Auth, author.Uid, 0, 50);
            Assert.Contains(fans.Content.Data.List, u => u.Uid == 1);

            await PhoneApp.OnUIThread(() => PhoneApp.Events.UserFollowed(author, new TappedRoutedEventArgs()));
            Assert.True(await TestAppData.WaitFor(() => !author.IfStar, Wait));
            fans = await IoC.Get<IUserService>().GetUserFans(PhoneApp.Users.User.Auth, author.Uid, 0, 50);
            Assert.DoesNotContain(fans.Content.Data.List, u => u.Uid == 1);
        }

        [Fact]
        public async Task FavouritesListTheFavouriteArticlesAndTings()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.TapTabItem(r => r.MainMeItem, "收藏");
            var collection = await PhoneApp.WaitForPage<CollectionView, CollectionViewModel>();
            // Both lists are checked for fixed items of the test data; the tings list is awaited
            // only after switching to the second index.
            Assert.True(await TestAppData.WaitFor(() => collection.Articles.Any(a => a.ContentId == "54917b108ead0ec610000098"), Wait));
            await PhoneApp.OnUIThread(() => collection.SelectedIndex = 1);
            Assert.True(await TestAppData.WaitFor(() => collection.Tings.Any(t => t.TingContentId == "t103"), Wait));
        }

        [Fact]
        public async Task SearchFindsUsersTingsAndStoriesWithTheirTotalsAndNothingWithoutText()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("search"));
            var search = await PhoneApp.WaitForPage<SearchView, SearchViewModel>();
            await PhoneApp.OnUIThread(() => search.SelectedIndex = 1);
            // A search with empty text on the tings tab must finish with a total of 0.
            await PhoneApp.OnUIThread(() => search.Search());
            Assert.True(await TestAppData.WaitFor(() => !search.Tings.IsRefreshing, Wait));
            Assert.Equal(0, search.TingTotal);

            search.Text = "夜";
            await PhoneApp.OnUIThread(() => search.Search());
            // The list must hold the full total or one page, whichever is smaller: with a total of
            // 3 and a PageCount of 10 that is 3 items, with a total of 25 it is 10.
            Assert.True(await TestAppData.WaitFor(() => search.TingTotal > 0 && search.Tings.Count == Math.Min(search.TingTotal, search.Tings.PageCount), Wait));
            await PhoneApp.OnUIThread(() => search.SelectedIndex = 0);
            // Every user found must have the search text in their name or description.
            Assert.True(await TestAppData.WaitFor(() => search.UserTotal > 0 && search.Users.All(u => u.Uname.Contains("夜") || u.Desc.Contains("夜")), Wait));
            await PhoneApp.OnUIThread(() => search.SelectedIndex = 2);
            Assert.True(await TestAppData.WaitFor(() => search.StoryTotal > 0 && search.Storys.Count > 0, Wait));

            await PhoneApp.OnUIThread(() => search.TingClick(search.Tings[0]));
            await PhoneApp.WaitForPage<TingPlayerView, TingPlayerViewModel>();
            // The first ting is used on both sides of the check, as the search results stay in
            // place after the tap.
            Assert.True(await TestAppData.WaitFor(() => BackgroundMediaPlayer.Current.Source == new Uri(search.Tings[0].PlayInfo.MusicUrl), Wait));
        }

        [Fact]
        public async Task TheMessageBoxCountsAndTheCommentsReceivedCanBeAnsweredAndDeleted()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.TapTabItem(r => r.MainMeItem, "消息");
            var box = await PhoneApp.WaitForPage<MyMessageView, MyMessageViewModel>();
            // The notice count of 3 matches the three notifications the next test expects.
            Assert.True(await TestAppData.WaitFor(() => box.Comment.TotalCount > 0 && box.Notice.TotalCount == 3, Wait));

            await PhoneApp.OnUIThread(() => box.ItemTapped(box.Comment));
            var comments = await PhoneApp.WaitForPage<MyCommentView, MyCommentViewModel>();
            // All received comments are listed, as many as the message box counted.
            Assert.True(await TestAppData.WaitFor(() => comments.Items.Count == box.Comment.TotalCount, Wait));
            var comment = comments.Items[0];
            await PhoneApp.OnUIThread(() => comments.ReplyComment(comment));
            var reply = await PhoneApp.WaitForPage<PublishCommentView, PublishCommentViewModel>();
            // The reply page gets the comment's own id as ContentId, the commented content as
            // ReContentId and the comment's author as ReUserId.
            Assert.Equal((comment.CommentExt.Id, comment.ContentId, comment.UserInfo.Uid), (reply.ContentId, reply.ReContentId, reply.ReUserId));

            // Going back to the comment list before deleting, so Delete runs on the page it
            // belongs to.
            await PhoneApp.OnUIThread(() => PhoneApp.Frame.GoBack());
            await PhoneApp.OnUIThread(() => comments.Delete(comment));
            Assert.True(await TestAppData.WaitFor(() => !comments.Items.Contains(comment), Wait));
            var left = await IoC.Get<ICommonService>().GetMyComment(PhoneApp.Users.User.Auth, 0, 50);
            // The server's comment list must no longer hold an entry for that content.
            Assert.DoesNotContain(left.Content.Data.List, c => c.ContentId == comment.ContentId);
        }

        [Fact]
        public async Task NotificationsAreListedAndAnOutsideOneOpensItsPage()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.TapTabItem(r => r.MainMeItem, "消息");
            var box = await PhoneApp.WaitForPage<MyMessageView, MyMessageViewModel>();
            await PhoneApp.OnUIThread(() => box.ItemTapped(box.Notice));
            var notices = await PhoneApp.WaitForPage<MyNotificationView, MyNotificationViewModel>();
            // The wait also requires the sender to be loaded, with uid 5.
            Assert.True(await TestAppData.WaitFor(() => notices.Messages.Count == 3 && notices.Sender?.Uid == 5, Wait));

            // Single throws unless exactly one notification has Goto set to outside.
            var outside = notices.Messages.Single(m => m.Goto == "outside");
            await PhoneApp.OnUIThread(() => notices.MessageTapped(outside));
            var page = await PhoneApp.WaitForPage<WebViewView, WebViewViewModel>();
            // That notification must open the web view at its own URL.
            Assert.Equal(outside.Url, page.Url);
        }

        [Fact]
        public async Task LogoutAfterItsDialogSignsOutAndTheMeEntriesThenAskForLogin()
        {
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("my_avatar"));
            var profile = await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
            await PhoneApp.OnUIThread(() => profile.Logout());
            await PhoneApp.WaitForPage<MainView, MainViewModel>();
            // After Logout the main page is shown and nobody is signed in.
            Assert.False(PhoneApp.Users.IsLog);

            foreach (var entry in new[] { "动态", "消息", "草稿", "收藏" })
            {
                // The Me entries are read from the app's GlobalResource, and each one is tapped by
                // its title.
                var items = ((GlobalResource)Application.Current.Resources["GlobalResource"]).MainMeItem;
                Assert.True(await PhoneApp.Shows("你还没有登陆哦", () => PhoneApp.Events.IconNav2View(items.Single(i => i.Title == entry))));
                // After the login prompt each entry must leave the frame on the main page, not
                // open its own page.
                Assert.IsType<MainView>(PhoneApp.Frame.Content);
            }
        }
    }
}
