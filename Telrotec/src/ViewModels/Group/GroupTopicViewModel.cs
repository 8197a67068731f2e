/*
 * Backs a two-tab topic list, with hot topics at index 0 and new topics at index 1, each held in
 * its own paged collection of 20. The hot tab loads when the view first loads, and the new tab
 * loads the first time it is selected while empty. Both request methods give RequestItems two
 * fetches: a first-page fetch from offset 0 that resets the page counter to 1, and a next-page
 * fetch whose offset comes from that counter, which is then incremented. Refreshing reloads only
 * the tab that is currently selected.
 */
namespace Telrotec.ViewModels.Group
{
    using Caliburn.Micro;
    using Telrotec.Domain;
    using Telrotec.Domain.Interface;
    using Telrotec.Domain.Models;
    using Telrotec.Domain.Models.Group;
    using Telrotec.Domain.Service;
    using Calnotec.Utility.Extensions;
    public class GroupTopicViewModel : ViewModelBase
    {
        private readonly IGroupService groupService;
        public ObservableCollectionExt<TopicInfo> HotTopic { get; set; }

        public ObservableCollectionExt<TopicInfo> NewTopic { get; set; }

        public GroupTopicViewModel(IGroupService groupService)
        {
            this.groupService = groupService;
            this.HotTopic = new ObservableCollectionExt<TopicInfo> { PageCount = 20 };
            this.NewTopic = new ObservableCollectionExt<TopicInfo> { PageCount = 20 };
        }

        private int selectedIndex;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                NotifyOfPropertyChange("SelectedIndex");
                // A tab is fetched on selection only while its list is empty, so switching back
                // and forth does not refetch. Any index other than 0 or 1 fetches nothing.
                switch (value)
                {
                    case 0:
                        if (HotTopic.Count == 0)
                            RequestHotTopic("Refresh");
                        break;
                    case 1:
                        if (NewTopic.Count == 0)
                            RequestNewTopic("Refresh");
                        break;
                }
            }
        }
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            RequestHotTopic("Refresh");
        }

        public void RequestHotTopic(string type)
        {
            // The first delegate loads from offset 0; each next page starts where the server's
            // last page ended (the list's Page counts the pages fetched), as GroupService drops
            // untitled topics and the count kept can lag.
            RequestItems<TopicInfo>(HotTopic, type, () => this.groupService.GetHotTopic(0, HotTopic.PageCount), r => HotTopic.Page = 1,
                                    (int count) => this.groupService.GetHotTopic(HotTopic.Page * HotTopic.PageCount, HotTopic.PageCount), r => HotTopic.Page++);
        }

        public void RequestNewTopic(string type)
        {
            // This uses the same scheme as the hot tab. After the first page, Page is 1, so the
            // next fetch asks for offset 1 × 20 = 20 and Page becomes 2; the fetch after that
            // starts at offset 40.
            RequestItems<TopicInfo>(NewTopic, type, () => this.groupService.GetNewTopic(0, NewTopic.PageCount), r => NewTopic.Page = 1,
                                    (int count) => this.groupService.GetNewTopic(NewTopic.Page * NewTopic.PageCount, NewTopic.PageCount), r => NewTopic.Page++);
        }

        public void Refreshing()
        {
            switch (selectedIndex)
            {
                case 0:
                    RequestHotTopic("Refresh");
                    break;
                case 1:
                    RequestNewTopic("Refresh");
                    break;
            }
        }


        #region 点击
        /// <summary>
        /// Opens the profile page for the tapped user, passing its Uname as NickName and its Uid as
        /// UserId.
        /// </summary>
        public void UserItemTap(UserInfo userInfo)
        {
            this.NavigationService.UriFor<ViewModels.UserProfile.UserProfileViewModel>()
                .WithParam(vm => vm.NickName, userInfo.Uname)
                .WithParam(vm => vm.UserId, userInfo.Uid)
                .Navigate();
        }
        #endregion
    }
}
