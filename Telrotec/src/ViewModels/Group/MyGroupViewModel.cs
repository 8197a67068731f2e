/*
 * Backs a four-tab page of the signed-in user's group activity: joined groups, comments, own
 * topics and own groups, each a paged collection of 20. Joined groups load when the view loads;
 * the other tabs load the first time they are selected while empty, and Refreshing reloads the
 * selected one. Each request gives RequestItems a fetch from offset 0 and a next-page fetch that
 * uses the count it is given as the offset, with no callback after either fetch. Tapping a comment
 * opens the detail page of the topic that the comment belongs to.
 */
namespace Telrotec.ViewModels.Group
{
    using Caliburn.Micro;
    using Telrotec.Domain.Interface;
    using Telrotec.Domain.Models;
    using Telrotec.Domain.Models.Comment;
    using Telrotec.Domain.Models.Group;
    using Calnotec.Utility.Extensions;

    public class MyGroupViewModel : ViewModelBase
    {
        private readonly IGroupService groupService;

        public ObservableCollectionExt<GroupInfo> JoinGroups { get; set; }
        public ObservableCollectionExt<Domain.Models.Comment.Comment> Comments { get; set; }
        public ObservableCollectionExt<TopicInfo> MyTopics { get; set; }
        public ObservableCollectionExt<GroupInfo> MyGroups { get; set; }
        public MyGroupViewModel(IGroupService groupService)
        {
            this.groupService = groupService;
            JoinGroups = new ObservableCollectionExt<GroupInfo> { PageCount = 20 };
            Comments = new ObservableCollectionExt<Comment> { PageCount = 20 };
            MyTopics = new ObservableCollectionExt<TopicInfo> { PageCount = 20 };
            MyGroups = new ObservableCollectionExt<GroupInfo> { PageCount = 20 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            RequestMyJoinGroup("Refresh");
        }

        private int selectedIndex;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                NotifyOfPropertyChange("SelectedIndex");
                // Only an empty list triggers a fetch here, so a tab that is already loaded keeps
                // its items until Refreshing is called. Indexes outside 0 to 3 do nothing.
                switch (value)
                {
                    case 0:
                        if (JoinGroups.Count == 0)
                            RequestMyJoinGroup("Refresh");
                        break;
                    case 1:
                        if (Comments.Count == 0)
                            RequestMyComment("Refresh");
                        break;
                    case 2:
                        if (MyTopics.Count == 0)
                            RequestMyTopics("Refresh");
                        break;
                    case 3:
                        if (MyGroups.Count == 0)
                            RequestMyGroups("Refresh");
                        break;
                }
            }
        }

        public void RequestMyJoinGroup(string type)
        {
            // Auth is read inside the lambdas, so each fetch uses the user's token as it is when
            // that fetch runs, not as it was when this method was called.
            RequestItems(JoinGroups, type, () => this.groupService.MyJoin(UserInfoManager.User.Auth, 0, JoinGroups.PageCount), null,
                                    (int count) => this.groupService.MyJoin(UserInfoManager.User.Auth, count, JoinGroups.PageCount)
                                    );
        }

        public void RequestMyComment(string type)
        {
            // Unlike the topic tabs in GroupTopicViewModel, no page counter is kept here. The
            // offset comes from the count argument, and passing null skips the callback after the
            // first page.
            RequestItems(Comments, type, () => this.groupService.MyComment(UserInfoManager.User.Auth, 0, Comments.PageCount),
                null,
                (int count) => this.groupService.MyComment(UserInfoManager.User.Auth, count, Comments.PageCount));
        }

        public void RequestMyTopics(string type)
        {
            RequestItems(MyTopics, type, () => this.groupService.MyPosts(UserInfoManager.User.Auth, 0, MyTopics.PageCount), null,
                (int count) => this.groupService.MyPosts(UserInfoManager.User.Auth, count, MyTopics.PageCount));
        }

        public void RequestMyGroups(string type)
        {
        }

        public void Refreshing()
        {
            switch (selectedIndex)
            {
                case 0:
                    RequestMyJoinGroup("Refresh");
                    break;
                case 1:
                    RequestMyComment("Refresh");
                    break;
                case 2:
                    RequestMyTopics("Refresh");
                    break;
                case 3:
                    RequestMyGroups("Refresh");
                    break;
            }
        }

        #region 事件

        /// <summary>
        /// Requires comment.PostsInfo to be non-null. Its ContentId is the only parameter given to
        /// the detail page.
        /// </summary>
        public void CommentTapped(Comment comment)
        {
            NavigationService.UriFor<GroupTopicDetailViewModel>()
                .WithParam(vm => vm.ContentId, comment.PostsInfo.ContentId)
                .Navigate();
        }
        #endregion
    }
}
