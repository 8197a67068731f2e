/*
 * Backs a reading screen with two paged fragment lists, hot and new, both fetched through the
 * write service. Loading the view refreshes the hot list. Changing SelectedIndex to a tab whose
 * list is empty refreshes that list, and Refreshing reloads whichever tab is selected. Both
 * requests go through the shared RequestItems helper, which receives a first-page fetch, a
 * next-page fetch keyed by the current item count, and cache read and write hooks.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Telrotec.Utility;
using Calnotec.Utility.Extensions;

namespace Telrotec.ViewModels.Reading
{
    public class HotArticleViewModel : ViewModelBase
    {
        private readonly IWriteService writeService;        
        private readonly UserInfoManager userInfoManager;

        public HotArticleViewModel(IWriteService writeService,UserInfoManager userInfoManager)
        {
            this.writeService = writeService;
            this.userInfoManager = userInfoManager;

            // A PageCount of 20 is the page size passed to every GetHot and GetNew call below.
            HotFragments = new ObservableCollectionExt<Fragment> { PageCount = 20 };
            NewFragments = new ObservableCollectionExt<Fragment> { PageCount = 20 };
        }

        public ObservableCollectionExt<Fragment> HotFragments { get; set; }
        public ObservableCollectionExt<Fragment> NewFragments { get; set; }

        private int selectedIndex = 0;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                NotifyOfPropertyChange("SelectedIndex");

                // A tab is fetched only when it is shown while empty; for example, switching to
                // index 1 with NewFragments.Count at 0 calls RequestNewFragment("Refresh"), while
                // a non-empty list is left as it is, and any index other than 0 or 1 fetches
                // nothing.
                switch (value)
                {
                    case 0:
                        if (HotFragments.Count == 0)
                            RequestHotFragment("Refresh"); break;
                    case 1:
                        if (NewFragments.Count == 0)
							RequestNewFragment("Refresh"); break;
                }
            }
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestHotFragment("Refresh");
        }

        public void RequestHotFragment(string type)
        {
            // The first lambda fetches from offset 0, and the second takes the current item count
            // as its offset, so with 20 items loaded the next call is GetHot(20, 20); the cached
            // hot list is read when this method runs.
            this.RequestItems(HotFragments, type,
			() =>
			{
				return writeService.GetHot(0, HotFragments.PageCount);
			},
			null,
			(int count) =>
			{
				return writeService.GetHot(count, HotFragments.PageCount);
			},
			null, CacheManager.GetHotFragment(), CacheManager.SetHotFragment);
        }

        public void RequestNewFragment(string type)
        {
            this.RequestItems(NewFragments, type,
            () =>
            {
                return writeService.GetNew(0, NewFragments.PageCount);
            },
            null,
            (int count) =>
            {
                return writeService.GetNew(count, NewFragments.PageCount);
            },
            null, CacheManager.GetNewFragment(), CacheManager.SetNewFragment);
        }

        /// <summary>
        /// Unlike SelectedIndex, this reloads the selected tab even when its list already holds
        /// items.
        /// </summary>
        public void Refreshing()
        {
            switch (selectedIndex)
            {
                case 0:
                    RequestHotFragment("Refresh"); break;
                case 1:
                    RequestNewFragment("Refresh"); break;
                default:
                    break;
            }
        }
    }
}
