/*
 * Loads one paged list of Fragment items, 25 per page, from the read service when the view loads.
 * It shows a loading text first and hands RequestItems the list stored in CacheManager together
 * with its setter.
 */
namespace Telrotec.ViewModels.Life
{
    using Caliburn.Micro;
    using Telrotec.Domain.Interface;
    using Telrotec.Domain.Models;
    using Telrotec.Domain.Service;
    using Calnotec.Utility;
    using Calnotec.Utility.Extensions;
    using Calnotec.Utility.Helpers;

    public class LifeHomeViewModel : ViewModelBase
    {
        private readonly IReadService readService;
        public ObservableCollectionExt<Fragment> Items { get; set; }
        public LifeHomeViewModel(IReadService readService)
        {
            this.readService = readService;
            this.Items = new ObservableCollectionExt<Fragment> { PageCount = 25 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            ProgressIndicatorText = "正在加载";
            RequestRead("Refresh");
        }

        public void RequestRead(string type)
        {
            // The next-page offset is Items.Count, not the count argument. With 25 items shown,
            // the next fetch starts at 25.
            RequestItems(Items, type, () => this.readService.GetLivingLab(0, Items.PageCount), null,
                         (int count) => this.readService.GetLivingLab(Items.Count, Items.PageCount), null,
                         CacheManager.GetLivingLab(), CacheManager.SetLivingLab);
        }
    }
}
