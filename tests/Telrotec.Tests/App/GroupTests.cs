/*
 * Covers the group screens end to end: the group home, topic lists, a group's page and its
 * description, joining and leaving, and posting and deleting a comment. Navigation goes through
 * CommonEventManager (PhoneApp.Events) on the UI thread, and each page is awaited by its view and
 * view model types. Results are checked in the view model and, where they are stored, against the
 * cache or the group service directly. Tests that change server data sign in first and undo their
 * change before they end, leaving membership and comments as they found them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models.Group;
using Telrotec.Domain.Service;
using Telrotec.Utility;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.Group;
using Telrotec.ViewModels.UserProfile;
using Telrotec.Views.Common;
using Telrotec.Views.Group;
using Telrotec.Views.UserProfile;
using Windows.UI.Xaml.Shapes;
using Windows.UI.ViewManagement;
using Xunit;

namespace Telrotec.Tests.App
{
    [Collection("phone app")]
    public class GroupTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Opens a group by id with only GroupId filled in, so the page must fetch the rest. It is
        /// done when the page holds that group's info and at least one topic.
        /// </summary>
        private static async Task<GroupDetailViewModel> OpenGroup(string groupId)
        {
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2GroupDetail(new GroupInfo { GroupId = groupId }));
            var group = await PhoneApp.WaitForPage<GroupDetailView, GroupDetailViewModel>();
            // Both conditions are needed, because the page may show before its data arrives.
            Assert.True(await TestAppData.WaitFor(() => group.GroupInfo?.GroupId == groupId && group.Topics.Count > 0, Wait));
            return group;
        }

        [Fact]
        public async Task TheGroupHomeShowsHotTopicsAndGroupsAndKeepsThem()
        {
            await PhoneApp.BackToMainPage();
            // TapTabItem finds the discover entry by title and hands it to the event manager as
            // the tab's list would.
            await PhoneApp.TapTabItem(r => r.MainDiscoverItems, "小组");
            var home = await PhoneApp.WaitForPage<GroupHomeView, GroupHomeViewModel>();
            Assert.True(await TestAppData.WaitFor(() => home.HotTopics.Count == 5 && home.HotGroups.Count == 4, Wait));
            // The home data must also be kept in the cache, with the hot topics in the order
            // shown.
            var cached = await CacheManager.GetGroupHome();
            Assert.Equal(home.HotTopics.Select(t => t.ContentId), cached.HotTopic.Select(t => t.ContentId));

            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2TopicDetail(home.HotTopics[0]));
            var topic = await PhoneApp.WaitForPage<GroupTopicDetailView, GroupTopicDetailViewModel>();
            Assert.Equal(home.HotTopics[0].ContentId, topic.ContentId);
        }

        [Fact]
        public async Task TopicListsDropUntitledTopicsPageOnWithoutRepeatsAndAUserTapOpensTheProfile()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("more_topic"));
            var topics = await PhoneApp.WaitForPage<GroupTopicView, GroupTopicViewModel>();
            // Waits for the hot list's first load to finish, not merely to start.
            Assert.True(await TestAppData.WaitFor(() => topics.HotTopic.Count > 0 && !topics.HotTopic.IsRefreshing, Wait));
            // Selecting the second pivot item starts the new-topic list's first load.
            await PhoneApp.OnUIThread(() => topics.SelectedIndex = 1);
            Assert.True(await TestAppData.WaitFor(() => topics.NewTopic.Count > 0 && !topics.NewTopic.IsRefreshing, Wait));
            foreach (var list in new[] { topics.HotTopic, topics.NewTopic })
            {
                Assert.Equal(19, list.Count);
                // Every topic shown in either list must have a title.
                Assert.All(list, t => Assert.False(string.IsNullOrEmpty(t.Title)));
            }
            // "Load" asks both lists for their next page.
            await PhoneApp.OnUIThread(() => { topics.RequestHotTopic("Load"); topics.RequestNewTopic("Load"); });
            foreach (var list in new[] { topics.HotTopic, topics.NewTopic })
            {
                // After paging, each list holds 22 topics with 22 distinct ids, so no topic of the
                // first page is repeated.
                Assert.True(await TestAppData.WaitFor(() => list.Count > 19 && !list.IsLoading, Wait));
                Assert.Equal(22, list.Select(t => t.ContentId).Distinct().Count());
                Assert.Equal(22, list.Count);
            }

            var author = topics.NewTopic[0].UserInfo;
            // Tapping the author of the first new topic must open that user's profile.
            await PhoneApp.OnUIThread(() => topics.UserItemTap(author));
            var profile = await PhoneApp.WaitForPage<UserProfileView, UserProfileViewModel>();
            Assert.Equal(author.Uid, profile.UserId);
        }

        [Fact]
        public async Task TheGroupListListsTheGroups()
        {
            await PhoneApp.BackToMainPage();
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("more_group"));
            var groups = await PhoneApp.WaitForPage<GroupListView, GroupListViewModel>();
            Assert.True(await TestAppData.WaitFor(() => groups.HotGroups.Count == 4, Wait));
        }

        [Fact]
        public async Task JoiningAGroupListsItAmongMyGroupsAndLeavingRemovesIt()
        {
            // Joining needs a signed-in user; SignIn also returns to the main page first.
            await PhoneApp.SignIn("editor@telrotec.me");
            var group = await OpenGroup("g1");
            // The test starts from a non-member, so leaving at the end restores that state.
            Assert.False(group.IsMember);
            // The same button joins here and leaves below.
            await PhoneApp.OnUIThread(() => group.FollowButtonClick());
            Assert.True(await TestAppData.WaitFor(() => group.IsMember, Wait));

            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("mygroup"));
            var mine = await PhoneApp.WaitForPage<MyGroupView, MyGroupViewModel>();
            Assert.True(await TestAppData.WaitFor(() => mine.JoinGroups.Any(g => g.GroupId == "g1"), Wait));

            // Back to the group page whose view model the test still holds.
            await PhoneApp.OnUIThread(() => PhoneApp.Frame.GoBack());
            await PhoneApp.OnUIThread(() => group.FollowButtonClick());
            Assert.True(await TestAppData.WaitFor(() => !group.IsMember, Wait));
            // The leave is also checked on the service over the first 20 joined groups, so it was
            // stored and not only shown.
            var joined = await IoC.Get<IGroupService>().MyJoin(PhoneApp.Users.User.Auth, 0, 20);
            Assert.DoesNotContain(joined.Content.Data.List, g => g.GroupId == "g1");
        }

        [Fact]
        public async Task TheBannerOpensTheGroupsDescription()
        {
            await PhoneApp.BackToMainPage();
            var group = await OpenGroup("g2");
            // The banner handler is called directly with a new Rectangle as its argument.
            await PhoneApp.OnUIThread(() => group.BannerImgTapped(new Rectangle()));
            var desc = await PhoneApp.WaitForPage<GroupDescView, GroupDescViewModel>();
            Assert.True(await TestAppData.WaitFor(() => desc.GroupInfo != null, Wait));
            // Title and description of g2 are compared together as one tuple.
            Assert.Equal(("夜猫子", "睡不着的人聚在这里。"), (desc.GroupInfo.Title, desc.GroupInfo.Desc));
        }

        [Fact]
        public async Task ATopicShowsItsCommentsAndACommentPublishedIsListedThenDeleted()
        {
            // Posting needs a signed-in user; the uid matched below, 1, is the one this account's
            // comment carries.
            await PhoneApp.SignIn("demo@telrotec.me");
            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2TopicDetail(new TopicInfo { ContentId = "p2" }));
            var topic = await PhoneApp.WaitForPage<GroupTopicDetailView, GroupTopicDetailViewModel>();
            // Loaded with its comments: the status bar's indicator is hidden once they are in.
            Assert.True(await TestAppData.WaitFor(() => topic.Paragraphs.Count > 0 && topic.TopicInfo?.Title == "深夜最想听的一首歌" && !StatusBar.GetForCurrentView().ProgressIndicator.IsShown, Wait));
            // Count before posting, so both adding and deleting are measured against it.
            var before = topic.Comments.Count;

            await PhoneApp.OnUIThread(() => topic.AddComment());
            var publish = await PhoneApp.WaitForPage<PublishCommentView, PublishCommentViewModel>();
            publish.Text = "我也睡不着";
            await PhoneApp.OnUIThread(() => publish.Publish());
            // Publishing returns to the topic page, whose comments are then reloaded before
            // counting.
            await PhoneApp.WaitForPage<GroupTopicDetailView, GroupTopicDetailViewModel>();
            await PhoneApp.OnUIThread(() => topic.Load());
            Assert.True(await TestAppData.WaitFor(() => topic.Comments.Count == before + 1, Wait));
            // Single fails on duplicates as well as on absence, so the comment must have been
            // posted exactly once.
            var mine = topic.Comments.Single(c => c.UserInfo.Uid == 1 && c.Content == "我也睡不着");

            await PhoneApp.OnUIThread(() => PhoneApp.Events.Nav2View("mygroup"));
            var groups = await PhoneApp.WaitForPage<MyGroupView, MyGroupViewModel>();
            // The second tab of my groups lists the user's comments.
            await PhoneApp.OnUIThread(() => groups.SelectedIndex = 1);
            Assert.True(await TestAppData.WaitFor(() => groups.Comments.Any(c => c.ContentId == mine.ContentId), Wait));
            // Tapping the comment must open the topic it belongs to, p2.
            await PhoneApp.OnUIThread(() => groups.CommentTapped(groups.Comments.First(c => c.ContentId == mine.ContentId)));
            var again = await PhoneApp.WaitForPage<GroupTopicDetailView, GroupTopicDetailViewModel>();
            Assert.Equal("p2", again.ContentId);

            // Two steps back: from the reopened topic to my groups, then to the first topic page,
            // whose view model is still held.
            await PhoneApp.OnUIThread(() => PhoneApp.Frame.GoBack());
            await PhoneApp.OnUIThread(() => PhoneApp.Frame.GoBack());
            await PhoneApp.OnUIThread(() => topic.DeleteComment(mine));
            Assert.True(await TestAppData.WaitFor(() => topic.Comments.Count == before, Wait));
            // The delete is confirmed against the service over the first 50 comments of p2.
            var left = await IoC.Get<IGroupService>().GetTopicComment(PhoneApp.Users.User.Auth, "p2", 0, 50);
            Assert.DoesNotContain(left.Content.Data.List, c => c.ContentId == mine.ContentId);
        }
    }
}
