/*
 * Turns taps and commands from shared views into page navigation and a few network actions. Each
 * service property resolves its dependency from the Caliburn.Micro IoC container on every read, so
 * the class keeps no state of its own and reads login state from UserInfoManager. Navigation
 * methods build a URI for a target view model with UriFor, attach query parameters with WithParam,
 * then call Navigate. The async follow and like handlers first mark the tap handled, then show the
 * status bar progress indicator and call a service. They update the bound model only when the
 * reply's Result is 1, and report messages through ToastManager.
 */
using Caliburn.Micro;
using Microsoft.Advertising.Mobile.UI;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Group;
using Telrotec.Domain.Models.Read;
using Telrotec.Helpers;
using Telrotec.Models;
using Telrotec.ViewModels;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.Group;
using Telrotec.ViewModels.Life;
using Telrotec.ViewModels.Me;
using Telrotec.ViewModels.Reading;
using Telrotec.ViewModels.UserProfile;
using Telrotec.ViewModels.Write;
using Calnotec.Utility.Helpers;
using System;
using Windows.ApplicationModel.DataTransfer;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;

namespace Telrotec.Utility
{
    /// <summary>
    /// Derives from Caliburn.Micro's PropertyChangedBase, but declares no notifying properties
    /// itself; its public methods take the tapped model or a key and act on it.
    /// </summary>
    public class CommonEventManager : PropertyChangedBase
    {
        #region Private Field
        /// <summary>
        /// Resolved through IoC.Get on every access rather than stored, so each call uses whatever
        /// the container returns at that moment; the container has to be configured before any
        /// method here runs.
        /// </summary>
        IDataService dataService
        {
            get
            {
                return IoC.Get<IDataService>();
            }
        }
        INavigationService navigationService
        {
            get
            {
                return IoC.Get<INavigationService>();
            }
        }
        IUserService userService
        {
            get
            {
                return IoC.Get<IUserService>();
            }
        }

        ICommonService commonService
        {
            get
            {
                return IoC.Get<ICommonService>();
            }
        }

        /// <summary>
        /// Resolved by its concrete type; its IsLog flag and User object hold the login state that
        /// the gated routes and the Auth checks below read.
        /// </summary>
        UserInfoManager userInfoManager
        {
            get
            {
                return IoC.Get<UserInfoManager>();
            }
        }
        #endregion


        /// <summary>
        /// Maps a string key to a page. Only "my_avatar" depends on login: when logged out it
        /// breaks out of the switch and falls through to the login page at the end. Every other
        /// listed key navigates and returns, and an unknown key returns without navigating.
        /// Example: "my_avatar" with IsLog false opens LoginViewModel; with IsLog true it opens the
        /// current user's profile.
        /// </summary>
        public void Nav2View(string type)
        {
            switch (type)
            {
                case "my_avatar":
                    if (userInfoManager.IsLog)
                    {
                        // Passes the logged-in user's own name and id so the shared profile page
                        // shows the current user.
                        this.navigationService
                            .UriFor<UserProfileViewModel>()
                            .WithParam(vm => vm.NickName, this.userInfoManager.User.Uname)
                            .WithParam(vm => vm.UserId, this.userInfoManager.User.Uid)
                            .Navigate();
                        return;
                    }
                    break;
                case "search":
                    this.navigationService
                       .UriFor<SearchViewModel>()
                       .Navigate();
                    return;
                case "add_fragment":
                    this.navigationService
                       .UriFor<FragmentAddViewModel>()
                       .Navigate();
                    return;
                case "registe":
                    this.navigationService
                       .UriFor<RegisteViewModel>()
                       .Navigate();
                    return;
                case "player":
                    this.navigationService
                       .UriFor<TingPlayerViewModel>()
                       .Navigate();
                    return;
                case "hot_write":
                    this.navigationService
                    .UriFor<HotArticleViewModel>()
                    .Navigate();
                    return;
                case "edit_profile":
                    // Copies gender, icon, name and description from the current user into the
                    // edit page's parameters, so the form opens already filled in.
                    this.navigationService
                    .UriFor<ProfileEditViewModel>()
                    .WithParam(vm => vm.Gender, this.userInfoManager.User.Gender)
                    .WithParam(vm => vm.Icon, this.userInfoManager.User.Icon)
                    .WithParam(vm => vm.UserName, this.userInfoManager.User.Uname)
                    .WithParam(vm => vm.Signature, this.userInfoManager.User.Desc)
                    .Navigate();
                    return;
                case "more_topic":

                    this.navigationService
                    .UriFor<GroupTopicViewModel>()
                    .Navigate();
                    return;
                case "more_group":
                    this.navigationService
                    .UriFor<GroupListViewModel>()
                    .Navigate();
                    return;
                case "mygroup":
                    this.navigationService
                    .UriFor<MyGroupViewModel>()
                    .Navigate();
                    return;
                default:
                    return;
            }
            // Reached only through the break in the "my_avatar" case; every other case returns
            // before this point.
            this.navigationService
                .UriFor<LoginViewModel>()
                .Navigate();
        }

        /// <summary>
        /// Routes on the item's display title, so a title must match one of these labels exactly or
        /// nothing happens. Only the first four cases require login, and they break to the toast
        /// below when logged out. The rest navigate directly. Two different titles, 下载 and 文件, both
        /// open FileExplorerViewModel.
        /// </summary>
        public void IconNav2View(IconHeaderItem item)
        {
            switch (item.Title)
            {
                case "动态":
                    if (userInfoManager.IsLog)
                    {
                        this.navigationService
                         .UriFor<MomentViewModel>()
                         .Navigate();
                        return;
                    }

                    break;
                case "消息":
                    if (userInfoManager.IsLog)
                    {
                        this.navigationService
                        .UriFor<MyMessageViewModel>()
                        .Navigate();
                        return;
                    }

                    break;
                case "草稿":
                    if (userInfoManager.IsLog)
                    {
                        this.navigationService
                        .UriFor<MyDraftViewModel>()
                        .Navigate();
                        return;
                    }

                    break;
                case "收藏":
                    if (userInfoManager.IsLog)
                    {
                        this.navigationService
                       .UriFor<CollectionViewModel>()
                       .Navigate();
                        return;
                    }

                    break;
                case "下载":
                    this.navigationService
                        .UriFor<FileExplorerViewModel>()
                        .Navigate();
                    return;
                case "关于":
                    this.navigationService
                        .UriFor<AboutViewModel>()
                        .Navigate();
                    return;
                case "设置":
                    this.navigationService
                        .UriFor<SettingViewModel>()
                        .Navigate();
                    return;
                case "应用推荐":
                    this.navigationService
                        .UriFor<RecommendAppViewModel>()
                        .Navigate();
                    return;
                case "Ting定时器":
                    this.navigationService
                        .UriFor<TingTimerViewModel>()
                        .Navigate();
                    return;
                case "文件":
                    this.navigationService
                         .UriFor<FileExplorerViewModel>()
                         .Navigate();
                    return;
                case "写作":
                    this.navigationService
                        .UriFor<WriteHomeViewModel>()
                        .Navigate();
                    return;
                case "碎片":
                    this.navigationService
                        .UriFor<FragmentListViewModel>()
                        .Navigate();
                    return;
                case "小组":
                    this.navigationService
                        .UriFor<GroupHomeViewModel>()
                        .Navigate();
                    return;
                case "生活馆":
                    this.navigationService
                        .UriFor<LifeHomeViewModel>()
                        .Navigate();
                    return;
                case "热门用户":
                    this.navigationService
                        .UriFor<HotUserViewModel>()
                        .Navigate();
                    return;
                default:
                    return;
            }
            // Reached only from the four login-gated cases; unlike Nav2View, a logged-out tap here
            // shows a toast instead of opening the login page.
            ToastManager.Show("你还没有登陆哦");
        }


        /// <summary>
        /// Opens the user's about URL in the web view. When userInfo is null or its AboutUrl is
        /// empty, it shows an error toast and does not navigate.
        /// </summary>
        public void AboutUser(UserInfo userInfo)
        {
            if (null != userInfo && !string.IsNullOrEmpty(userInfo.AboutUrl))
            {
                this.navigationService
                    .UriFor<WebViewViewModel>()
                    .WithParam(vm => vm.Url, userInfo.AboutUrl)
                    .Navigate();
            }
            else
            {
                ToastManager.Show("数据错误，请重试");
            }
        }

        /// <summary>
        /// Opens the tapped user's profile keyed by Uname and Uid, with no login check.
        /// </summary>
        public void UserItemTap(UserInfo userInfo)
        {
            this.navigationService
                 .UriFor<UserProfileViewModel>()
                 .WithParam(vm => vm.NickName, userInfo.Uname)
                 .WithParam(vm => vm.UserId, userInfo.Uid)
                 .Navigate();
        }

        public void Nav2UserProfile(UserInfo userInfo)
        {
            this.navigationService
                .UriFor<UserProfileViewModel>()
                .WithParam(vm => vm.NickName, userInfo.Uname)
                .WithParam(vm => vm.UserId, userInfo.Uid)
                .Navigate();
        }

        /// <summary>
        /// Opens a group topic detail keyed by the topic's ContentId.
        /// </summary>
        public void Nav2TopicDetail(TopicInfo topic)
        {
            this.navigationService
                .UriFor<GroupTopicDetailViewModel>()
                .WithParam(vm => vm.ContentId, topic.ContentId)
                .Navigate();
        }

        /// <summary>
        /// Opens a group detail page keyed by GroupId.
        /// </summary>
        public void Nav2GroupDetail(GroupInfo group)
        {
            this.navigationService
                .UriFor<GroupDetailViewModel>()
                .WithParam(vm => vm.GroupId, group.GroupId)
                .Navigate();
        }


        /// <summary>
        /// Follows or unfollows a user, choosing by the current IfStar flag. Login is checked
        /// through a non-empty Auth token rather than IsLog, and the same token is sent with the
        /// request. IfStar flips only when the call succeeds and Result is 1, so the model changes
        /// only on the server's confirmation. The server's message is shown after any successful
        /// call.
        /// </summary>
        public  async void UserFollowed(UserInfo userInfo, TappedRoutedEventArgs args)
        {
            // Must be set before the first await: an async void handler returns to the event
            // system at that await, so a later assignment would come too late to stop the tap
            // reaching parent elements.
            args.Handled = true;
         

            if (!string.IsNullOrEmpty(userInfoManager.User.Auth))
            {

                // The text is set before ShowAsync so the indicator appears with its label already
                // in place.
                StatusBar.GetForCurrentView().ProgressIndicator.Text = "正在加载";
                await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();

                if (!userInfo.IfStar)
                {


                    var result = await userService.FollowUser(userInfoManager.User.Auth, userInfo.Uid);


                    if (result.IsSuccess)
                    {

                        // Result 1 is the accepted-action code; any other value leaves IfStar as
                        // it was, and the Msg below is still shown to explain why.
                        if (result.Content.Result == 1)
                        {
                            userInfo.IfStar = !userInfo.IfStar;           
                        }

                        ToastManager.Show(result.Content.Data.Msg);
                    }
                    else
                    {
                        // A failed request shows the service's error text and leaves the follow
                        // state unchanged.
                        ToastManager.Show(result.ErrorMessage);
                    }
                }
                else
                {
                    var result = await userService.UnFollowUser(userInfoManager.User.Auth, userInfo.Uid);


                    if (result.IsSuccess)
                    {

                        if (result.Content.Result == 1)
                        {
                            userInfo.IfStar = !userInfo.IfStar;
                        }

                        ToastManager.Show(result.Content.Data.Msg);
                    }
                    else
                    {
                        ToastManager.Show(result.ErrorMessage);
                    }
                }

                // Hides the indicator after either branch, once the follow or unfollow call has
                // finished.
                await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();
            }
            else
            {
                ToastManager.Show("你还没有登陆哦");
            }
         

        }

        /// <summary>
        /// Likes the audio item through its TingContentId; ArticleSupport below is the same flow
        /// but sends ContentId. On Result 1 the like count is replaced with the server's Total
        /// rather than incremented. Other results show Data.Message, a different field from the Msg
        /// used by the follow reply.
        /// </summary>
        public async void TingSupport(Fragment fragment, TappedRoutedEventArgs args)
        {
            args.Handled = true;


            if (!string.IsNullOrEmpty(userInfoManager.User.Auth))
            {
                StatusBar.GetForCurrentView().ProgressIndicator.Text = "正在加载";
                await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();
                
                var result = await commonService.AddLike(userInfoManager.User.Auth, fragment.TingContentId);

                if (result.IsSuccess)
                {
                    if (result.Content.Result == 1)
                    {
                        // Example: if Like shows 11 and the server returns Total 12, Like becomes
                        // 12; the local value is never used in the result.
                        fragment.CounterList.Like = result.Content.Data.Total;
                    }
                    else
                    {
                        ToastManager.Show(result.Content.Data.Message);
                    }

                }
                else
                {
                    ToastManager.Show(result.ErrorMessage);
                }

                await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();

            }
            else
            {

                ToastManager.Show("你还没有登陆哦");
            }


        }



        public async void ArticleSupport(Fragment fragment, TappedRoutedEventArgs args)
        {
            args.Handled = true;


            if (!string.IsNullOrEmpty(userInfoManager.User.Auth))
            {
                StatusBar.GetForCurrentView().ProgressIndicator.Text = "正在加载";
                await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();

                // Same like call as TingSupport, but keyed by the article's ContentId, so the two
                // handlers count likes on different content ids of the same Fragment.
                var result = await commonService.AddLike(userInfoManager.User.Auth, fragment.ContentId);

                if (result.IsSuccess)
                {
                    if (result.Content.Result == 1)
                    {
                        fragment.CounterList.Like = result.Content.Data.Total;
                    }
                    else
                    {
                        ToastManager.Show(result.Content.Data.Message);
                    }

                }
                else
                {
                    ToastManager.Show(result.ErrorMessage);
                }

                await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();

            }
            else
            {

                ToastManager.Show("你还没有登陆哦");
            }
     

        }

        /// <summary>
        /// Opens comments for the article's ContentId only when logged in. The Ting variants below
        /// skip the login check.
        /// </summary>
        public void ArticleComment(Fragment fragment, TappedRoutedEventArgs args)
        {
            args.Handled = true;

            if (userInfoManager.IsLog)
            {
                this.navigationService
               .UriFor<CommentViewModel>()
               .WithParam(vm => vm.ContentId, fragment.ContentId)
               .Navigate();
            }
            else
            {
                ToastManager.Show("你还没有登陆哦");
            }
        
        }

        /// <summary>
        /// Opens comments for the audio item's TingContentId; Handled is set so the tap does not
        /// also trigger the parent item's navigation.
        /// </summary>
        public void TingComment(Fragment fragment, TappedRoutedEventArgs args)
        {
            args.Handled = true;
            this.navigationService
                .UriFor<CommentViewModel>()
                .WithParam(vm => vm.ContentId, fragment.TingContentId)
                .Navigate();
        }

        /// <summary>
        /// Overload for the player's PlayInfo; it takes no event args, so there is no Handled flag
        /// to set.
        /// </summary>
        public void TingComment(PlayInfo playInfo)
        {
           
            this.navigationService
                .UriFor<CommentViewModel>()
                .WithParam(vm => vm.ContentId, playInfo.TingContentId)
                .Navigate();
        }

        /// <summary>
        /// Passes Title only when it is non-empty; otherwise only ContentId is sent, and the detail
        /// view model's Title keeps whatever value it has by default.
        /// </summary>
        public void Nav2ArticleDetail(Fragment fragment)
        {
            if (!string.IsNullOrEmpty(fragment.Title))
            {
                this.navigationService
                    .UriFor<ArticleDetailViewModel>()
                    .WithParam(vm => vm.ContentId, fragment.ContentId)
                    .WithParam(vm => vm.Title, fragment.Title)
                    .Navigate();
            }
            else
            {
                this.navigationService
                    .UriFor<ArticleDetailViewModel>()
                    .WithParam(vm => vm.ContentId, fragment.ContentId)
                   
                    .Navigate();
            }
        }
     

        /// <summary>
        /// Opens the same topic detail page as Nav2TopicDetail, but reads ContentId from a Fragment
        /// instead of a TopicInfo.
        /// </summary>
        public void Nav2TopicDetail2(Fragment fragment)
        {
            this.navigationService
                    .UriFor<GroupTopicDetailViewModel>()
                    .WithParam(vm => vm.ContentId, fragment.ContentId)
                
                    .Navigate();
        }

        /// <summary>
        /// Follows the same rule as Nav2ArticleDetail for a ReadItem: Title is added only when
        /// non-empty.
        /// </summary>
        public void Nav2ReadDatail(ReadItem readItem)
        {
            if (!string.IsNullOrEmpty(readItem.Title))
            {
                this.navigationService
                    .UriFor<ArticleDetailViewModel>()
                    .WithParam(vm => vm.ContentId, readItem.ContentId)
                    .WithParam(vm => vm.Title, readItem.Title)
                    .Navigate();

            }
            else
            {
                this.navigationService
                    .UriFor<ArticleDetailViewModel>()
                    .WithParam(vm => vm.ContentId, readItem.ContentId)
                    .Navigate();
            }
        }

        public void EmailToUser(UserProfileResult userProfileResult)
        {
            ToastManager.Show("该功能正在完善中，请耐心等候下个版本");
        }

        public void ReportContent(string contentId)
        {
            ToastManager.Show("举报评论，待完善");
        }

        /// <summary>
        /// Opens the article's link in the web view. A null item or empty Link does nothing, with
        /// no toast, unlike AboutUser.
        /// </summary>
        public void Nav2Link(ArticleItem item)
        {
            if (item != null && !string.IsNullOrEmpty(item.Link))
            {
                this.navigationService
                    .UriFor<WebViewViewModel>()
                    .WithParam(vm => vm.Url, item.Link)
                    .Navigate();
            }
        }

        /// <summary>
        /// ShowShareUI raises the DataRequested event of the current view's DataTransferManager;
        /// the shared content comes from whichever handler fills that request, not from this
        /// method.
        /// </summary>
        public void Share()
        {
            DataTransferManager.ShowShareUI();
        }

    }
}
