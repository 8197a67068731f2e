/*
 * Shows the signed-in user's favourites as two paged lists, articles and tings, fetched twenty at
 * a time through the user service with the auth and uid from the user info manager. Each load goes
 * through the shared RequestItems helper. That helper is handed a first-page loader, a next-page
 * loader, more-to-load checks and the matching cache getter and setter. Articles load when the
 * view appears. Tings load only when their tab is selected while empty, or on an explicit refresh.
 */
using System.Linq;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Telrotec.Utility;
using Telrotec.ViewModels.Common;
using Calnotec.UI.Extensions;

namespace Telrotec.ViewModels
{
    public class CollectionViewModel:ViewModelBase
    {
        private readonly IUserService userService;
        private readonly UserInfoManager userInfoManager;
        public CollectionViewModel(IUserService userService, UserInfoManager userInfoManager)
        {
            this.userService = userService;
            this.userInfoManager = userInfoManager;
            // Both lists page by twenty, and PageCount is also the page size passed to every
            // service call below.
            Articles = new Calnotec.Utility.Extensions.ObservableCollectionExt<Fragment>{PageCount = 20};
            Tings = new Calnotec.Utility.Extensions.ObservableCollectionExt<Fragment>{PageCount = 20};
        }
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            RequestArticle("Refresh");
            ProgressIndicatorText = "正在刷新";
        }

        public Calnotec.Utility.Extensions.ObservableCollectionExt<Fragment> Articles { get; set; }
        public Calnotec.Utility.Extensions.ObservableCollectionExt<Fragment> Tings { get; set; }
        private int selectedIndex;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                NotifyOfPropertyChange(() => SelectedIndex);
                // Switching tabs loads a list only while it is still empty, so returning to a tab
                // keeps what it already holds; indexes other than 0 and 1 load nothing.
                switch (value)
                {
                    case 0:
                        if (Articles.Count == 0)
                        {
                            RequestArticle("Refresh");
                        }
                        break;
                    case 1:
                        if (Tings.Count == 0)
                        {
                            RequestTing("Refresh");
                        }
                        break;
                }
            }
        }

        public void RequestArticle(string type)
        {
            // The first-page loader asks from offset 0, while the next-page loader uses
            // Articles.Count as the offset, so with 20 held the next call starts at 20. The check
            // reports more to load while PostsTotal exceeds what is held, e.g. 45 against 40 is
            // true, 45 against 45 false.
            this.RequestItems(Articles,
                type,
                 async () => await userService.GetUserFavArticle(userInfoManager.User.Auth, userInfoManager.User.Uid, 0, Articles.PageCount),
                 (listResult) => listResult.PostsTotal > Articles.Count,
                 null,
                 async (count) => await userService.GetUserFavArticle(userInfoManager.User.Auth, userInfoManager.User.Uid, Articles.Count, Articles.PageCount),
                 (listResult) => listResult.PostsTotal > Articles.Count,
                 null,

                 CacheManager.GetMyFavArticle(),
                CacheManager.SetMyFavArticle);
        }
        public void RequestTing(string type)
        {
            // Same pattern as RequestArticle, with TingTotal as the server total.
            this.RequestItems(Tings,
                type,
                 async () => await userService.GetUserFavTing(userInfoManager.User.Auth, userInfoManager.User.Uid, 0, Tings.PageCount),
                 (listResult) => listResult.TingTotal > Tings.Count,
                 null,
                 async (count) => await userService.GetUserFavTing(userInfoManager.User.Auth, userInfoManager.User.Uid, Tings.Count, Tings.PageCount),
                 (listResult) => listResult.TingTotal > Tings.Count,
                 null,

                 CacheManager.GetMyFavTing(),
                CacheManager.SetMyFavTing);
        }
        public void Refreshing()
        {
            // Refreshes only the tab currently selected, whatever it already holds.
            switch (selectedIndex)
            {
                case 0:
                    RequestArticle("Refresh");
                    break;
                case 1:
                    RequestTing("Refresh");
                    break;
            }
        }

        public void TingClick(Fragment fragment)
        {
            // The player gets the play info of every loaded ting, in list order, plus the clicked
            // one as the current item.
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
