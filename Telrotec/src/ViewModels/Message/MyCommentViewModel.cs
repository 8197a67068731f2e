/*
 * Lists the signed-in user's comments in pages of 20 through the inherited RequestItems helper,
 * passing UserInfoManager.User.Auth to every service call. Per-item actions navigate to a reply
 * form or the source article, or delete a comment on the server and then from the local list.
 */
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Comment;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.Reading;
using Calnotec.Utility.Extensions;
using Calnotec.UI.Utility;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.Message
{
    public class MyCommentViewModel : ViewModelBase
    {
        private readonly ICommonService commonService;

        public ObservableCollectionExt<Comment> Items { get; set; }

        public MyCommentViewModel(ICommonService commonService)
        {
            this.commonService = commonService;

            Items = new ObservableCollectionExt<Comment>()
            {
                PageCount = 20
            };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            RequestItem("Refresh");
            ProgressIndicatorText = "正在刷新";
        }

        public void RequestItem(string type)
        {
            // Passes a loader for offset 0 and one that takes a count for later pages, but no
            // cache getter or setter, unlike the main page's lists.
            RequestItems(
                Items,
                type,
                () => commonService.GetMyComment(UserInfoManager.User.Auth, 0, Items.PageCount),
                null,
                count => commonService.GetMyComment(UserInfoManager.User.Auth, count, Items.PageCount),
                null);
        }


        public void ReplyComment(Comment comment)
        {
            // ContentId carries the comment's CommentExt.Id, while the comment's own ContentId
            // goes in ReContentId together with its author's id and name as the reply target.
            NavigationService.UriFor<PublishCommentViewModel>()
                .WithParam(vm => vm.ContentId, comment.CommentExt.Id)
                .WithParam(vm => vm.ReUserId, comment.UserInfo.Uid)
                .WithParam(vm => vm.ReUserName, comment.UserInfo.Uname)
                .WithParam(vm => vm.ReContentId, comment.ContentId)
                .Navigate();
        }

        public async void Delete(Comment comment)
        {
            ProgressIndicatorHelper.ShowIndicator("正在删除");
            var result = await commonService.DeleteReceiveComment(UserInfoManager.User.Auth, comment.ContentId);
            // IsSuccess covers the request itself and Result == 1 marks the server accepting the
            // delete; only when both hold is the comment removed from Items.
            if (result.IsSuccess)
            {
                if (result.Content.Result == 1)
                {
                    ToastManager.Show(result.Content.Data.Msg);
                    Items.Remove(comment);
                }
                else
                    ToastManager.Show("操作失败");
            }
            else
                ToastManager.Show(result.ErrorMessage);
            // Runs after whichever branch was taken, so the indicator is hidden on success and on
            // either kind of failure.
            ProgressIndicatorHelper.HideIndicator();
        }

        public void ShowSource(Comment comment)
        {

            var uri = NavigationService.UriFor<ArticleDetailViewModel>()
                .WithParam(vm => vm.ContentId, comment.CommentExt.Id);
            // Falls back to the summary's Typename as the title when its Title is null or empty.
            if (!string.IsNullOrEmpty(comment.Summary.Title))
            {
                uri = uri.WithParam(vm => vm.Title, comment.Summary.Title);
            }
            else
            {
                uri = uri.WithParam(vm => vm.Title, comment.Summary.Typename);
            }
            uri.Navigate();
        }



    }
}
