/*
 * Shows a paged list of items for one channel, chosen by Type, and opens a player with them.
 * Loading the view triggers a "Refresh" request. RequestTing gives the shared RequestItems helper
 * a first-page fetch from offset zero, a follow-up fetch from an offset count, and cache read and
 * write delegates keyed by Type. Tapping an item navigates to the player with every listed item's
 * PlayInfo.
 */
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Calnotec.UI.Extensions;
using Calnotec.Utility.Extensions;
using Windows.UI.Xaml.Controls;

namespace Telrotec.ViewModels
{
    public class TingChannelDetailViewModel : ViewModelBase
    {
        public int Type { get; set; }

        public string Title { get; set; }

        public ObservableCollectionExt<TingInfo2> Tings { get; set; }

        public TingChannelDetailViewModel()
        {
            // PageCount of 25 is the page size passed to every channel-detail fetch.
            Tings = new ObservableCollectionExt<TingInfo2>() { PageCount = 25 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            RequestTing("Refresh");
        }

        public void RequestTing(string type)
        {
            RequestItems(Tings, type,
             () => DataService.GetTingChannelDetail(Type, 0, Tings.PageCount),
                null,
             count => DataService.GetTingChannelDetail(Type, count, Tings.PageCount), null,
             CacheManager.GetTingChannelDetail(Type), list => CacheManager.SetTingChannelDetail(Type, list)
            );
        }

        public void TingTapped(TingInfo2 ting)
        {
            // The player's list is filled in current list order before its PlayInfo is set to the
            // tapped item.
            NavigationService.Navigate<TingPlayerViewModel>(vm =>
            {
                foreach (var item in Tings)
                    vm.Tings.Add(item.PlayInfo);
                vm.PlayInfo = ting.PlayInfo;
            });
        }
    }
}
