/*
 * Backs a two-tab list of popular users, with authors at index 0 and anchormen at index 1, each a
 * paged collection of 20. Authors load when the view loads, and anchormen load the first time
 * their tab is selected while empty. Each request gives RequestItems four things: a first-page
 * fetch from offset 0, a next-page fetch offset by the count it receives, the cached list and the
 * cache setter. The current user's Auth is sent with every fetch.
 */
namespace Telrotec.ViewModels
{
    using Caliburn.Micro;
    using Newtonsoft.Json;
    using Telrotec.Domain.Interface;
    using Telrotec.Domain.Models;
    using Telrotec.Domain.Service;
    using Telrotec.ViewModels.UserProfile;
    using Calnotec.Utility;
    using Calnotec.Utility.Extensions;
    using Calnotec.Utility.Helpers;

    public class HotUserViewModel : ViewModelBase
    {
        private readonly IUserService userService;
        /// <summary>
        /// This injected instance supplies the Auth token, which is read each time a fetch delegate
        /// runs.
        /// </summary>
        private readonly Utility.UserInfoManager userInfoManager;
        public ObservableCollectionExt<UserInfo> HotAuthor { get; set; }

        public ObservableCollectionExt<UserInfo> HotAnchorman { get; set; }
        public HotUserViewModel(IUserService userService, Utility.UserInfoManager userInfoManager)
        {
            this.userService = userService;
            this.userInfoManager = userInfoManager;
            this.HotAuthor = new ObservableCollectionExt<UserInfo> { PageCount = 20 };
            this.HotAnchorman = new ObservableCollectionExt<UserInfo> { PageCount = 20 };
        }

        private int selectedIndex;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                NotifyOfPropertyChange("SelectedIndex");
                switch (value)
                {
                    case 0:
                        if (HotAuthor.Count == 0)
                            RequestHotAuthor("Refresh");
                        break;
                    case 1:
                        if (HotAnchorman.Count == 0)
                            RequestHotAnchorman("Refresh");
                        break;
                }
            }
        }
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            RequestHotAuthor("Refresh");
        }

        public void RequestHotAuthor(string type)
        {
            // CacheManager.GetHotAuthor() is called right away, when this method runs, while
            // SetHotAuthor is passed as a method group for RequestItems to call later. Both nulls
            // skip the callbacks that would run after each fetch.
            RequestItems(HotAuthor, type, () => this.userService.GetHotAuthor(userInfoManager.User.Auth, 0, HotAuthor.PageCount), null,
                (int count) => this.userService.GetHotAuthor(userInfoManager.User.Auth, count, HotAuthor.PageCount), null,
                CacheManager.GetHotAuthor(), CacheManager.SetHotAuthor);
        }

        public void RequestHotAnchorman(string type)
        {
            RequestItems(HotAnchorman, type, () => this.userService.GetHotAnchorman(userInfoManager.User.Auth, 0, HotAuthor.PageCount), null,
                (int count) => this.userService.GetHotAnchorman(userInfoManager.User.Auth, count, HotAuthor.PageCount), null,
                CacheManager.GetHotAnchorman(), CacheManager.SetHotAnchorman);
        }

        /// <summary>
        /// Reloads only the tab at selectedIndex; any other index does nothing.
        /// </summary>
        public void Refreshing()
        {
            switch (selectedIndex)
            {
                case 0:
                    RequestHotAuthor("Refresh");
                    break;
                case 1:
                    RequestHotAnchorman("Refresh");
                    break;
            }
        }


        #region 事件
        /// <summary>
        /// Opens the tapped user's profile, passing Uname as NickName and Uid as UserId.
        /// </summary>
        public void UserItemTap(UserInfo userInfo)
        {
            this.NavigationService.UriFor<UserProfileViewModel>()
                .WithParam(vm => vm.NickName, userInfo.Uname)
                .WithParam(vm => vm.UserId, userInfo.Uid)
                .Navigate();
        }
        #endregion
    }
}
