/*
 * Lists the tings a user has favourited, one page at a time, and opens the player when one is
 * tapped. Loading the view triggers a refresh. Each request sends the signed-in user's auth, while
 * UserId picks whose favourites are read.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Utility;
using Calnotec.UI.Extensions;
using Calnotec.Utility.Extensions;

namespace Telrotec.ViewModels.UserProfile
{
    public class UserFavTingViewModel : ViewModelBase
    {
        private readonly IUserService userService;
        private readonly UserInfoManager userInfoManager;

        public int UserId { get; set; }

        public string UserName { get; set; }

        public ObservableCollectionExt<Fragment> Tings { get; set; }

        public UserFavTingViewModel(IUserService userService, UserInfoManager userInfoManager)
        {
            this.userService = userService;
            this.userInfoManager = userInfoManager;
            Tings = new ObservableCollectionExt<Fragment>() { PageCount = 20 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestTing("Refresh");
        }

        public void RequestTing(string type)
        {
            // Refresh asks from offset 0, and load asks from Tings.Count. With 40 tings loaded,
            // the next call asks for 20 starting at 40. The PageCount set in the constructor fixes
            // the page size.
            this.RequestItems(Tings, type,
               () => userService.GetUserFavTing(userInfoManager.User.Auth, UserId, 0, Tings.PageCount),
               null,
               (count) => userService.GetUserFavTing(userInfoManager.User.Auth, UserId, Tings.Count, Tings.PageCount));
        }

        /// <summary>
        /// The player gets the loaded list as its queue and starts at the tapped ting.
        /// </summary>
        public void TingClick(Fragment fragment)
        {
            // The queue holds only the fragments loaded so far, in list order. The tapped ting is
            // set after the queue is filled.
            NavigationService.Navigate<TingPlayerViewModel>(vm =>
            {
                foreach (var item in Tings)
                {
                    vm.Tings.Add(item.PlayInfo);
                }
                vm.PlayInfo = fragment.PlayInfo;
            });
        }
    }
}
