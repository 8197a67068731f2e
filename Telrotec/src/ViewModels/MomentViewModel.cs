/*
 * Lists the user's feed fragments in pages of seven and opens a tapped one. RequestFragment gives
 * the base RequestItems a first-page loader, a next-page loader offset by the loaded count, and
 * the cached feed with its setter from CacheManager. A tapped fragment without a TingContentId
 * opens as an article. One with a TingContentId opens the player, with every loaded playable
 * fragment queued.
 */
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Telrotec.Utility;
using Telrotec.ViewModels.Reading;
using Calnotec.UI.Extensions;
using Calnotec.Utility.Extensions;
using System.Linq;

namespace Telrotec.ViewModels
{
    public class MomentViewModel : ViewModelBase
    {
        private readonly IUserService userService;
        private readonly UserInfoManager userInfoManager;

        public ObservableCollectionExt<Fragment> Fragments { get; set; }

        public MomentViewModel(IUserService userService, UserInfoManager userInfoManager)
        {
            this.userService = userService;
            this.userInfoManager = userInfoManager;
            this.Fragments = new ObservableCollectionExt<Fragment> { PageCount = 7 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            this.RequestFragment("Refresh");
            this.ProgressIndicatorText = "正在刷新";
        }

        public void RequestFragment(string type)
        {
            // The cached feed is read when this call is made and passed as a value. SetMyFeed is
            // passed as a method for RequestItems to call.
            this.RequestItems(this.Fragments
                                   , type
                                   , () => this.userService.GetMyFeed(this.userInfoManager.User.Auth, 0, this.Fragments.PageCount)
                                   , null
                                   , count => this.userService.GetMyFeed(this.userInfoManager.User.Auth, this.Fragments.Count, this.Fragments.PageCount)
                                   , null
                                   , CacheManager.GetMyFeed()
                                   , CacheManager.SetMyFeed);
        }

        public void Nav2ArticleDetail(Fragment fragment)
        {
            if (string.IsNullOrEmpty(fragment.TingContentId))
            {
                var uriBuilder = this.NavigationService.UriFor<ArticleDetailViewModel>().WithParam(vm => vm.ContentId, fragment.ContentId);

                // Title is only added when it is non-empty, so an empty title is never passed to
                // the detail page.
                if (!string.IsNullOrEmpty(fragment.Title))
                    uriBuilder = uriBuilder.WithParam(vm => vm.Title, fragment.Title);

                uriBuilder.Navigate();
            }
            else
            {
                // The queue is taken from the loaded fragments in list order, before navigating.
                // Example: with A (article), B and C (both playable) loaded, tapping C queues B
                // and C and starts C.
                var fragments = this.Fragments.Where(f => !string.IsNullOrEmpty(f.TingContentId)).ToList();

                this.NavigationService.Navigate<TingPlayerViewModel>(vm =>
                {
                    foreach (var item in fragments)
                    {
                        vm.Tings.Add(item.PlayInfo);
                    }

                    vm.PlayInfo = fragment.PlayInfo;
                });
            }
        }
    }
}
