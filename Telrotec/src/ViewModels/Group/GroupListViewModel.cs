/*
 * Shows a paged list of hot groups, 20 per page. Refresh and load-more are handed to the
 * RequestItems extension, with groupService.GetHotGroup as the data source for both.
 */
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Calnotec.Utility.Extensions;

namespace Telrotec.ViewModels.Group
{
    public class GroupListViewModel:ViewModelBase
    {
        private readonly IGroupService groupService;
        public ObservableCollectionExt<Domain.Models.Group.GroupInfo> HotGroups { get; set; }
        public GroupListViewModel(IGroupService groupService)
        {
            this.groupService = groupService;
            // PageCount is the page size passed to every GetHotGroup request.
            HotGroups = new ObservableCollectionExt<Domain.Models.Group.GroupInfo>() { PageCount = 20 };
        }
        
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // The first page is fetched through the refresh path rather than the load-more path.
            RequestItem("Refresh");
        }
        public void RequestItem(string type)
        {
            // The refresh delegate always starts at offset 0. The load-more delegate uses the
            // count that RequestItems hands it as the start offset.
            this.RequestItems(HotGroups, type,
               () => { return groupService.GetHotGroup(0, HotGroups.PageCount); },
               null,
               (count) => { return groupService.GetHotGroup(count, HotGroups.PageCount); },
               null,
               null,
               null);
        }
       
    }
}
