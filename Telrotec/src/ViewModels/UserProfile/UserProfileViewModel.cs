/*
 * Backs a user profile page: when the view loads it fetches the profile for UserId and exposes it
 * through the notifying UserProfile property, and it offers commands that open that user's lists,
 * toggle following and log out. The view model subscribes to UserInfo messages on the event
 * aggregator when reached by a New navigation and unsubscribes when left by a Back navigation. A
 * received message rewrites the shown profile only when it is the signed-in user's own. When a
 * loaded profile is the user's own, its name, description and icon are also copied into
 * UserInfoManager.User.
 */
using Caliburn.Micro;
using HtmlAgilityPack;
using Telrotec.Domain;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.Utility;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;
using System;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Navigation;

namespace Telrotec.ViewModels.UserProfile
{
    public class UserProfileViewModel : ViewModelBase, IHandle<UserInfo>
    {
        #region Property

        /// <summary>
        /// Must be set before the view loads: it is the id sent in the profile request and in the
        /// follow and unfollow calls.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Set only in HandleAsync, and as a plain auto-property it raises no change notification.
        /// </summary>
        public String NickName { get; set; }

        /// <summary>
        /// FollowButtonClick changes IfStar on this object directly, so that change does not pass
        /// through the UserProfile setter.
        /// </summary>
        private UserProfileResult userProfileResult;
        public UserProfileResult UserProfile
        {
            get
            {
                return userProfileResult;
            }
            set
            {
                userProfileResult = value;
                this.NotifyOfPropertyChange(() => UserProfile);
            }
        }
        #endregion

        #region private
        private readonly IUserService userService;
        private readonly IEventAggregator eventAggregator;
        #endregion

        #region construct
        public UserProfileViewModel(IUserService userService, IEventAggregator eventAggregator)
        {
            this.userService = userService;
            this.eventAggregator = eventAggregator;
            // The placeholder keeps UserProfile non-null before the first load, so HandleAsync's
            // IsMyself check can read it, and the 0 keeps that check from matching. The Nav2
            // methods do nothing while its UserInfo is null.
            this.UserProfile = new UserProfileResult() { IsMyself = 0 };
        }
        #endregion

        #region method

        protected override void NavigationOnNavigatedTo(object sender, NavigationEventArgs e)
        {
            base.NavigationOnNavigatedTo(sender, e);
            // Subscribing only on a New navigation means that returning to this page does not
            // subscribe it a second time.
            if (e.NavigationMode == NavigationMode.New)
            {
                eventAggregator.Subscribe(this);
            }
        }
        protected override void NavigationOnNavigatedFrom(object sender, NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            // Only leaving Back, which removes the page, unsubscribes; navigating forward keeps
            // the subscription, so profile edits made on deeper pages still reach this one.
            if (e.NavigationMode == NavigationMode.Back)
            {
                eventAggregator.Unsubscribe(this);
            }
        }

        /// <summary>
        /// Runs on every view load. A transport failure (IsSuccess false) shows ErrorMessage, and a
        /// server reply with Result other than 1 shows Content.Message. In both cases the previous
        /// UserProfile stays in place, and the progress indicator is hidden once the await chain
        /// completes.
        /// </summary>
        protected async override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            StatusBar.GetForCurrentView().ProgressIndicator.Text = "正在加载";
            await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();
            var requestResult = await userService.GetUserProfile(this.UserInfoManager.User.Auth, this.UserId);
            if (requestResult.IsSuccess)
            {
                if (requestResult.Content.Result == 1)
                {
                    // Copies the fresh name, description and icon into the stored user, then
                    // assigns User back through UserInfoManager's setter.
                    if (requestResult.Content.Data.IsMyself == 1)
                    {
                        var userInfo = this.UserInfoManager.User;
                        userInfo.Uname = requestResult.Content.Data.UserInfo.Uname;
                        userInfo.Desc = requestResult.Content.Data.UserInfo.Desc;
                        userInfo.Icon = requestResult.Content.Data.UserInfo.Icon;
                        this.UserInfoManager.User = userInfo;
                    }
                    this.UserProfile = requestResult.Content.Data;
                }
                else
                {
                    ToastManager.Show(requestResult.Content.Message);
                }

            }
            else
            {
                ToastManager.Show(requestResult.ErrorMessage);
            }
            await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();

        }

        /// <summary>
        /// Each Nav2 method passes the Uid and Uname from the loaded profile, not the UserId
        /// property, to the target view model.
        /// </summary>
        public void Nav2UserArticle()
        {
            if (this.UserProfile.UserInfo != null)
            {
                this.NavigationService.UriFor<UserArticleViewModel>()
                    .WithParam(vm => vm.UserId, this.UserProfile.UserInfo.Uid)
                     .WithParam(vm => vm.UserName, this.UserProfile.UserInfo.Uname).Navigate();
            }
        }

        public void Nav2UserTing()
        {
            if (this.UserProfile.UserInfo != null)
            {
                this.NavigationService.UriFor<UserTingViewModel>()
                    .WithParam(vm => vm.UserName, this.UserProfile.UserInfo.Uname)
                     .WithParam(vm => vm.UserId, this.UserProfile.UserInfo.Uid).Navigate();
            }
        }

        public void Nav2UserFragment()
        {
            if (this.UserProfile.UserInfo != null)
            {
                NavigationService.UriFor<UserFragmentViewModel>()
                    .WithParam(vm => vm.UserId, this.UserProfile.UserInfo.Uid)
                 .WithParam(vm => vm.UserName, this.UserProfile.UserInfo.Uname)
                 .Navigate();
            }
        }

        public void Nav2UserFavTing()
        {
            if (this.UserProfile.UserInfo != null)
            {
                NavigationService.UriFor<UserFavTingViewModel>()
                    .WithParam(vm => vm.UserId, this.UserProfile.UserInfo.Uid)
                 .WithParam(vm => vm.UserName, this.UserProfile.UserInfo.Uname)
                 .Navigate();
            }
        }

        public void Nav2UserFavArticle()
        {
            if (this.UserProfile.UserInfo != null)
            {
                NavigationService.UriFor<UserFavArticleViewModel>()
                    .WithParam(vm => vm.UserId, this.UserProfile.UserInfo.Uid)
                 .WithParam(vm => vm.UserName, this.UserProfile.UserInfo.Uname)
                 .Navigate();
            }
        }

        public void Nav2UserFollowed()
        {
            if (this.UserProfile.UserInfo != null)
            {
                NavigationService.UriFor<UserFollowedViewModel>()
                    .WithParam(vm => vm.UserId, this.UserProfile.UserInfo.Uid)
                 .WithParam(vm => vm.UserName, this.UserProfile.UserInfo.Uname)
                 .Navigate();
            }
        }

        public void Nav2UserFans()
        {
            if (this.UserProfile.UserInfo != null)
            {
                NavigationService.UriFor<UserFansViewModel>()
                    .WithParam(vm => vm.UserId, this.UserProfile.UserInfo.Uid)
                        .WithParam(vm => vm.UserName, this.UserProfile.UserInfo.Uname)
                        .Navigate();
            }
        }

        /// <summary>
        /// Picks the request from IfStar: 1 means already following, so it unfollows, and any other
        /// value follows. A Result of 1 flips IfStar with (IfStar + 1) % 2, turning 0 into 1 and 1
        /// into 0. The server's message is toasted whether or not Result is 1.
        /// </summary>
        public async void FollowButtonClick()
        {
            if (this.UserInfoManager.IsLog)
            {
                // With no profile object the click does nothing, not even a toast.
                if (this.userProfileResult != null)
                {
                    await StatusBar.GetForCurrentView().ProgressIndicator.ShowAsync();
                    if (this.userProfileResult.IfStar != 1)
                    {
                        var requestResult = await this.userService.FollowUser(this.UserInfoManager.User.Auth, this.UserId);
                        if (requestResult.IsSuccess)
                        {
                            if (requestResult.Content.Result == 1)
                            {
                                userProfileResult.IfStar = (userProfileResult.IfStar + 1) % 2;
                            }
                            ToastManager.Show(requestResult.Content.Data.Msg);

                        }
                        else
                        {
                            ToastManager.Show(requestResult.ErrorMessage);
                        }
                    }
                    else
                    {
                        var requestResult = await this.userService.UnFollowUser(this.UserInfoManager.User.Auth, this.UserId);
                        if (requestResult.IsSuccess)
                        {
                            if (requestResult.Content.Result == 1)
                            {
                                userProfileResult.IfStar = (userProfileResult.IfStar + 1) % 2;
                            }
                            ToastManager.Show(requestResult.Content.Data.Msg);

                        }
                        else
                        {
                            ToastManager.Show(requestResult.ErrorMessage);
                        }
                    }

                    await StatusBar.GetForCurrentView().ProgressIndicator.HideAsync();
                }
            }
            else
            {
                ToastManager.Show("你还没有登陆哦");
            }
        }
        /// <summary>
        /// Logs out and goes back only if the user confirms in the OK/Cancel dialog; Cancel leaves
        /// everything unchanged.
        /// </summary>
        public async void Logout()
        {
            var result = await Calnotec.Common.Utils.MessageBox.ShowAsync("确定要注销登陆吗", "提示", Calnotec.Common.Utils.MessageBoxButton.OKCancel, "确定", "取消");
            if (result == Calnotec.Common.Utils.MessageBoxResult.OK)
            {
                UserInfoManager.Logout();
                NavigationService.GoBack();
            }
        }
        #endregion


        /// <summary>
        /// Handles UserInfo messages while subscribed, but only when the shown profile is the
        /// signed-in user's own. In that case it expects UserInfo to be present.
        /// </summary>
        public async System.Threading.Tasks.Task HandleAsync(UserInfo message, System.Threading.CancellationToken cancellationToken)
        {
            if (UserProfile.IsMyself == 1)
            {
                // The chained assignment stores the new name both in the profile and in NickName.
                NickName = UserProfile.UserInfo.Uname = message.Uname;
                UserProfile.UserInfo.Desc = message.Desc;
                UserProfile.UserInfo.Gender = message.Gender;
                UserProfile.UserInfo.Icon = message.Icon;
            }
        }
    }
}
