/*
 * Builds five titled entries with icons for the user's message categories. When the view loads, a
 * single service call fills their unread and total counts. Tapping an entry opens its page.
 * ItemTapped picks the destination by comparing the entry's Title with the same literals the
 * constructor assigns, so a title changed in one place must be changed in the other too.
 */
using System;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.Message;
using Telrotec.ViewModels.UserProfile;

namespace Telrotec.ViewModels
{
    public class MyMessageViewModel : ViewModelBase
    {
        private readonly ICommonService commonService;
        public ViewItem Message { get; set; }
        public ViewItem Comment { get; set; }
        public ViewItem Recommend { get; set; }
        public ViewItem Notice { get; set; }
        public ViewItem Fans { get; set; }

        public MyMessageViewModel(ICommonService commonService)
        {
            this.commonService = commonService;

            Recommend = new ViewItem
            {
                Title = @"推荐",
                Image = new Uri("ms-appx:///Assets/Icons/icon_good.png")
            };
            Comment = new ViewItem
            {
                Title = @"评论",
                Image = new Uri("ms-appx:///Assets/Icons/icon_comment.png")
            };
            Notice = new ViewItem
            {
                Title = @"通知",
                Image = new Uri("ms-appx:///Assets/Icons/icon_information_news.png")
            };
            Fans = new ViewItem
            {
                Title = @"粉丝",
                Image = new Uri("ms-appx:///Assets/Icons/icon_information_following.png")
            };
            Message = new ViewItem
            {
                Title = @"片邮",
                Image = new Uri("ms-appx:///Assets/Icons/icon_pianyou.png")
            };
        }
        
        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            // Load is async void and is not awaited, so the view finishes loading while the counts
            // are still being fetched.
            Load();
        }

        public async void Load()
        {
            ShowIndicator("正在加载");
            var result = await commonService.GetMyMessageList(UserInfoManager.User.Auth);
            // Counts are written only when the call succeeded and Result is 1; otherwise each
            // entry keeps the counts it already had. In the response, Attitude feeds Recommend and
            // Friend feeds Fans.
            if (result.IsSuccess && result.Content.Result == 1)
            {
                Message.UnReadCount = result.Content.Data.Message.New;
                Message.TotalCount = result.Content.Data.Message.Total;

                Recommend.UnReadCount = result.Content.Data.Attitude.New;
                Recommend.TotalCount = result.Content.Data.Attitude.Total;

                Notice.UnReadCount = result.Content.Data.Notice.New;
                Notice.TotalCount = result.Content.Data.Notice.Total;

                Comment.UnReadCount = result.Content.Data.Comment.New;
                Comment.TotalCount = result.Content.Data.Comment.Total;

                Fans.UnReadCount = result.Content.Data.Friend.New;
                Fans.TotalCount = result.Content.Data.Friend.Total;
            }
            // The indicator is hidden whether or not the counts were updated.
            HideIndicator();
        }

        public void ItemTapped(ViewItem viewItem)
        {
            switch (viewItem.Title)
            {
                case "推荐":
                    NavigationService.UriFor<MyRecommendViewModel>().Navigate();
                    break;
                case "评论":
                    NavigationService.UriFor<MyCommentViewModel>().Navigate();
                    break;
                case "通知":
                    NavigationService.UriFor<MyNotificationViewModel>().Navigate();
                    break;
                case "粉丝":
                    // The fans page is the only destination that takes parameters. It gets the
                    // signed-in user's Uid and Uname, so it shows that user's own fans.
                    NavigationService.UriFor<UserFansViewModel>()
                        .WithParam(vm => vm.UserId, UserInfoManager.User.Uid)
                        .WithParam(vm => vm.UserName, UserInfoManager.User.Uname)
                        .Navigate();
                    break;
                case "片邮":
                    NavigationService.UriFor<MyLetterViewModel>().Navigate();
                    break;
            }

            // The unread count is cleared locally for every tapped entry, without telling the
            // server. A later Load replaces it with the server's value.
            viewItem.UnReadCount = 0;
        }
    }
}
