/*
 * Shows one group topic and its comments. Load fetches the topic detail by ContentId with the
 * user's auth, turns its HTML into paragraph items, and only then fetches the first page of
 * comments. LoadComment pages in further comments through RequestItems. AddComment and
 * ReplyComment open the publish page when the user is logged in. DeleteComment removes a comment
 * from the list once the server confirms. ContentId must be set before the view loads, because
 * Load and every comment call read it.
 */
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models.Comment;
using Telrotec.Domain.Models.Group;
using Telrotec.Helpers;
using Telrotec.Models;
using Telrotec.ViewModels.Common;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telrotec.ViewModels.Group
{
    public class GroupTopicDetailViewModel:ViewModelBase
    {
        private readonly IGroupService groupService;
        private TopicDetailInfo topicInfo;

        public string ContentId { get; set; }
        public TopicDetailInfo TopicInfo
        {
            get { return topicInfo; }
            set { if (topicInfo != value) { topicInfo = value; NotifyOfPropertyChange(() => TopicInfo); } }
        }
        public System.Collections.ObjectModel.ObservableCollection<ArticleItem> Paragraphs { get; set; }
        public ObservableCollectionExt<Domain.Models.Comment.Comment> Comments { get; set; }
        public GroupTopicDetailViewModel(IGroupService groupService)
        {
            this.groupService = groupService;
            Paragraphs = new System.Collections.ObjectModel.ObservableCollection<ArticleItem>();
            // HasMore starts true so that loading more comments is offered even before the first
            // page arrives.
            Comments = new ObservableCollectionExt<Domain.Models.Comment.Comment>() { PageCount = 20,HasMore=true};
        }
       
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // An empty TopicInfo gives bindings a non-null object to read while Load is still
            // waiting.
            TopicInfo = new TopicDetailInfo();
            Load();
        }
        public async void Load()
        {
            ShowIndicator("正在加载");
            var result = await groupService.GetTopicDetail(ContentId, UserInfoManager.User.Auth);
            if (result.IsSuccess)
            {
                TopicInfo = result.Content.Data.TopicInfo;
                // ArticleHelper splits the topic's ContentHtml into ArticleItem entries, which
                // then replace the previous paragraphs.
                var list = ArticleHelper.LoadTopicHtml(result.Content.Data.TopicInfo.ContentHtml);
                Paragraphs.Clear();
                foreach (var item in list)
                {
                    Paragraphs.Add(item);
                }

                // Comments are requested only after the detail succeeds, from offset 0, one page
                // of PageCount items.
                var commentResult = await groupService.GetTopicComment(UserInfoManager.User.Auth, ContentId, 0, Comments.PageCount);
                if (commentResult.IsSuccess)
                {
                    // Clearing first makes a second Load replace the comments instead of appending
                    // to them.
                    Comments.Clear();
                    foreach (var item in commentResult.Content.Data.List)
                    {
                        Comments.Add(item);
                    }
                    // HasMore is only ever raised here. For example, Total 45 with 20 comments
                    // loaded sets it true.
                    if (Comments.Count < commentResult.Content.Data.Total)
                    {
                        Comments.HasMore = true;
                    }
                }
                else
                {
                    // A failed comment request still leaves the topic and its paragraphs on
                    // screen.
                    ToastManager.Show(commentResult.ErrorMessage);
                }
            }
            else
            {
                ToastManager.Show(result.ErrorMessage);
            }
            HideIndicator();
        }
        public void LoadComment()
        {
            // Only the load-more delegate is supplied, and it is called with type "Load".
            this.RequestItems(Comments, "Load",
                null,
                null,
                (count) =>
                {
                    // The offset comes from Comments.Count, not from the count argument. With 20
                    // comments loaded, this requests the next PageCount starting at 20.
                    return groupService.GetTopicComment(UserInfoManager.User.Auth, ContentId, Comments.Count, Comments.PageCount);
                }, (result) => {
                    // An empty page gets a toast so the user knows no more comments exist.
                    if (result.Data.List.Count == 0)
                    {
                        ToastManager.Show("没有了");
                    }
                },
                null,
                null);
        }
        /// <summary>
        /// Passes the topic's ContentId with an empty ReUserName and no reply ids.
        /// </summary>
        public void AddComment()
        {
            if (UserInfoManager.IsLog)
            {
                NavigationService.UriFor<PublishCommentViewModel>()
                    .WithParam<string>(vm => vm.ContentId, ContentId)
                    .WithParam<string>(vm => vm.ReUserName, string.Empty)
                    .Navigate();
            }
            else
            {
                ToastManager.Show("你还没有登陆哦");
            }
        }
        public void ReplyComment(Domain.Models.Comment.Comment comment)
        {
            if (UserInfoManager.IsLog)
            {
                // Forwards the replied-to comment's user id, user name and ContentId along with
                // the topic's ContentId.
                NavigationService.UriFor<PublishCommentViewModel>()
                    .WithParam<string>(vm => vm.ContentId, ContentId)
                    .WithParam<int>(vm => vm.ReUserId, comment.UserInfo.Uid)
                    .WithParam<string>(vm => vm.ReUserName, comment.UserInfo.Uname)
                    .WithParam<string>(vm => vm.ReContentId, comment.ContentId)
                    .Navigate();
            }
            else
            {
                ToastManager.Show("你还没有登陆哦");
            }
        }
        public async void DeleteComment(Domain.Models.Comment.Comment comment)
        {
            Calnotec.UI.Utility.ProgressIndicatorHelper.ShowIndicator("正在删除");
            // Reads TopicInfo.GroupInfo.GroupId, so this depends on Load having filled TopicInfo.
            var result = await groupService.DelComment(UserInfoManager.User.Auth, comment.ContentId, TopicInfo.GroupInfo.GroupId,comment.ContentId);

            if (result.IsSuccess)
            {
                if (result.Content.Result == 1)
                {
                    ToastManager.Show(result.Content.Data.Msg);
                    // The comment is removed from the local list only after the server reports
                    // Result 1.
                    Comments.Remove(comment);
                }
                else
                {
                    ToastManager.Show("操作失败");
                }
            }
            else
            {
                ToastManager.Show(result.ErrorMessage);
            }
            // The indicator is hidden after every outcome, because no branch returns early.
            Calnotec.UI.Utility.ProgressIndicatorHelper.HideIndicator();
        }

    }
}
