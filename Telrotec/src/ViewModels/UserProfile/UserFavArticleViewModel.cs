/*
 * Lists the articles favourited by the user in UserId, twenty per page, using the signed-in user's
 * auth. Loading the view requests a "Refresh" and then sets the progress text. RequestItems takes
 * one loader that starts from offset 0 and one that starts from the count already held. UserId
 * must be set before the view loads.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Utility;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.UserProfile
{
    public class UserFavArticleViewModel : ViewModelBase
    {

        private readonly IUserService userService;
        private readonly UserInfoManager userInfoManager;

        public int UserId { get; set; }

        public string UserName { get; set; }

        public ObservableCollectionExt<Fragment> Fragments { get; set; }

        public UserFavArticleViewModel(IUserService userService, UserInfoManager userInfoManager)
        {
            this.userService = userService;
            this.userInfoManager = userInfoManager;
            
            Fragments = new ObservableCollectionExt<Fragment>(){ PageCount = 20};
            
        }
        
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestFragment("Refresh");
            ProgressIndicatorText="正在刷新";
        }

        public void RequestFragment(string type)
        {
            // The third loader is null. The paging loader uses Fragments.Count as the offset, so
            // with 20 fragments held it asks for offset 20 and size 20.
            this.RequestItems(Fragments, type,
               () => userService.GetUserFavArticle(userInfoManager.User.Auth, UserId, 0, Fragments.PageCount),
               null,
               (count) => userService.GetUserFavArticle(userInfoManager.User.Auth, UserId, Fragments.Count, Fragments.PageCount));
        }
    }
}
