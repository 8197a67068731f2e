/*
 * Shows the fans of the user in UserId, twenty per page, using the signed-in user's auth. Loading
 * the view issues a "Refresh" request. The RequestItems extension gets one loader that starts from
 * offset 0 and one that starts from the number of items already held. UserId must be set before
 * the view loads.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Utility;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.UserProfile
{
    public class UserFansViewModel : ViewModelBase
    {

        private readonly IUserService userService;
        private readonly UserInfoManager userInfoManager;

        public int UserId { get; set; }

        public string UserName { get; set; }

        public ObservableCollectionExt<UserInfo> Items { get; set; }

        public UserFansViewModel(IUserService userService, UserInfoManager userInfoManager)
        {
            this.userService = userService;
            this.userInfoManager = userInfoManager;
            
            Items = new ObservableCollectionExt<UserInfo>(){ PageCount = 20};
            
        }
        
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestItem("Refresh");
        }

        public void RequestItem(string type)
        {
            // The third loader is null. The last one ignores its count argument and uses
            // Items.Count instead; with 40 items held, it asks for offset 40 and size 20.
            this.RequestItems(Items, type,
               () => userService.GetUserFans(userInfoManager.User.Auth, UserId, 0, Items.PageCount),
             null,
               (count) => userService.GetUserFans(userInfoManager.User.Auth, UserId, Items.Count, Items.PageCount));
        }

    }
}
