/*
 * Shows the paged comments on the content whose id is in ContentId, loading twenty at a time
 * through the common service. It also sends a logged-in user to the publish-comment page, either
 * to comment on that content or to reply to a given comment. When no user is logged in, both
 * actions only show a toast.
 */
using System;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.Common
{
    public class CommentViewModel : ViewModelBase
    {
        private readonly ICommonService commonService;

        public string ContentId { get; set; }

        public CommentViewModel(ICommonService commonService)
        {
            this.commonService = commonService;
            Items = new Calnotec.Utility.Extensions.ObservableCollectionExt<FragmentComment> { PageCount = 20 };
        }
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            RequestItem("Refresh");
            ProgressIndicatorText = "正在刷新";
        }


        public Calnotec.Utility.Extensions.ObservableCollectionExt<FragmentComment> Items { get; set; }
        public void RequestItem(string type)
        {
            // Unlike the favourites lists, the next-page loader uses the offset count passed into
            // it. No more-to-load check or cache is supplied.
            this.RequestItems(Items,
                type,
                 async () => await commonService.GetComment(UserInfoManager.User.Auth, ContentId, 0, Items.PageCount),
                 null,
                 async (count) => await commonService.GetComment(UserInfoManager.User.Auth, ContentId, count, Items.PageCount),
                 null);
        }


        public void AddComment()
        {
            if (UserInfoManager.IsLog)
            {
                // A top-level comment sets ReUserName to empty and leaves the reply user and reply
                // content ids unset.
                NavigationService.UriFor<PublishCommentViewModel>()
                    .WithParam(vm => vm.ContentId, ContentId)
                    .WithParam(vm => vm.ReUserName, string.Empty)
                    .Navigate();
            }
            else
            {
                ToastManager.Show("你还没有登陆哦");
            }
        }
        public void ReplyComment(FragmentComment comment)
        {
            if (UserInfoManager.IsLog)
            {
                // A reply carries the commenter's id and name and the comment's own ContentId
                // alongside the content being discussed.
                NavigationService.UriFor<PublishCommentViewModel>()
                    .WithParam(vm => vm.ContentId, ContentId)
                    .WithParam(vm => vm.ReUserId, comment.UserInfo.Uid)
                    .WithParam(vm => vm.ReUserName, comment.UserInfo.Uname)
                    .WithParam(vm => vm.ReContentId, comment.ContentId)
                    .Navigate();
            }
            else
            {
                ToastManager.Show("你还没有登陆哦");
            }
        }
    }
}
