/*
 * Shows the fragment list, loaded a page of 20 at a time with a cache, and refreshes it whenever a
 * Fragment message arrives on the event aggregator. It subscribes in the constructor and
 * unsubscribes only when the page is left by going back, so it keeps receiving messages while
 * other pages are stacked above it. Each item of every loaded page is given the same FromInfo
 * instance.
 */
using Newtonsoft.Json.Linq;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.Utility.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Caliburn.Micro;
using Telrotec.Domain.Service;

namespace Telrotec.ViewModels
{
    public class FragmentListViewModel : ViewModelBase, IHandle<Fragment>
    {
        private readonly IFragmentService fragmentService;
        private readonly IEventAggregator eventAggregator;
        public ObservableCollectionExt<Fragment> Fragments { get; set; }

        public FragmentListViewModel(IFragmentService fragmentService, IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            this.fragmentService = fragmentService;
            // PageCount is the page size passed to every GetList call below.
            this.Fragments = new ObservableCollectionExt<Fragment>
            {
                PageCount = 20,
            };
            eventAggregator.Subscribe(this);
        }

        public async System.Threading.Tasks.Task HandleAsync(Fragment message, System.Threading.CancellationToken cancellationToken)
        {
            // The message content is ignored; any Fragment message triggers a full refresh.
            RequestFragment("Refresh");
        }

        protected override void NavigationOnNavigatedFrom(object sender, Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.NavigationOnNavigatedFrom(sender, e);
            if (e.NavigationMode == Windows.UI.Xaml.Navigation.NavigationMode.Back)
            {
                eventAggregator.Unsubscribe(this);
            }
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Reloads on every view load, not only on the first one.
            RequestFragment("Refresh");
            ProgressIndicatorText = "正在刷新";
        }

        public void RequestFragment(string type)
        {
            var fromInfo = new FromInfo
            {
                Name = "碎片"
            };

            // The first loader requests a page with a time cursor of 0. The second requests the
            // page after the last shown item, using that item's AddTime as the cursor. Each
            // result's items are tagged with the shared FromInfo, and the last two arguments read
            // and write the cached list.
            this.RequestItems(Fragments,
                type,
                () => fragmentService.GetList(this.Fragments.PageCount, 0),
                items => { if (items.Data.List != null) foreach (var item in items.Data.List) item.FromInfo = fromInfo; },
                count => fragmentService.GetList(this.Fragments.PageCount, this.Fragments.Last().AddTime),
                items => { if (items.Data.List != null) foreach (var item in items.Data.List) item.FromInfo = fromInfo; },
                CacheManager.GetFragments(),
                CacheManager.SetFragments);
        }
    }
}
