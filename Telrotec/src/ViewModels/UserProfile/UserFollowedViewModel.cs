/*
 * Lists the users that GetUserFollowed returns for UserId, paging in the same way as the
 * favourites list. A refresh runs on view load, later pages come on request, and each call carries
 * the signed-in user's auth.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Utility;
using Calnotec.Utility.Extensions;

namespace Telrotec.ViewModels.UserProfile
{
    public class UserFollowedViewModel : ViewModelBase
    {
        private readonly IUserService userService;
        private readonly UserInfoManager userInfoManager;

        public int UserId { get; set; }

        public string UserName { get; set; }

        public ObservableCollectionExt<UserInfo> Items { get; set; }

        public UserFollowedViewModel(IUserService userService, UserInfoManager userInfoManager)
        {
            this.userService = userService;
            this.userInfoManager = userInfoManager;
            Items = new ObservableCollectionExt<UserInfo>() { PageCount = 20 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestItem("Refresh");
        }

        public void RequestItem(string type)
        {
            // Load uses Items.Count as the offset, so with 20 users loaded the next page asks for
            // 20 from offset 20. Refresh restarts at 0.
            this.RequestItems(Items, type,
               () => userService.GetUserFollowed(userInfoManager.User.Auth, UserId, 0, Items.PageCount),
               null,
               (count) => userService.GetUserFollowed(userInfoManager.User.Auth, UserId, Items.Count, Items.PageCount));
        }
    }
}
