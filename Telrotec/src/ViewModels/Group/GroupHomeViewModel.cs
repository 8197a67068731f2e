/*
 * Fills two observable lists, hot groups and hot topics, when the view loads. It shows the cached
 * copy at once, then asks groupService for fresh data. Only a successful call whose Result is 1
 * rewrites the cache and replaces both lists. Any other outcome shows a toast and leaves the
 * cached items on screen.
 */
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Service;
using Calnotec.Utility.Helpers;
using System;

namespace Telrotec.ViewModels.Group
{
    public class GroupHomeViewModel : ViewModelBase
    {
        private readonly IGroupService groupService;
        public System.Collections.ObjectModel.ObservableCollection<Domain.Models.Group.TopicInfo> HotTopics { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<Domain.Models.Group.GroupInfo> HotGroups { get; set; }
        public GroupHomeViewModel(IGroupService groupService)
        {
            this.groupService = groupService;
            HotTopics = new System.Collections.ObjectModel.ObservableCollection<Domain.Models.Group.TopicInfo>();
            HotGroups = new System.Collections.ObjectModel.ObservableCollection<Domain.Models.Group.GroupInfo>();
        }
        /// <summary>
        /// This is async void, so the view's load handler returns at the first await, and the lists
        /// fill as each await completes.
        /// </summary>
        protected async override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            var home = await CacheManager.GetGroupHome();
            foreach (var item in home.HotGroup)
            {
                HotGroups.Add(item);
            }
            foreach (var item in home.HotTopic)
            {
                HotTopics.Add(item);
            }

            ShowIndicator("正在加载");
            var result = await groupService.GetGroupHomeList();
            if (result.IsSuccess)
            {
                if (result.Content.Result == 1)
                {
                    // The cache is written before the lists change, so the next load starts from
                    // this newer data.
                    await CacheManager.SetGroupHome(result.Content.Data);
                    // Clearing first stops the fresh items from being appended after the cached
                    // ones.
                    HotGroups.Clear();
                    foreach (var item in result.Content.Data.HotGroup)
                    {
                        HotGroups.Add(item);
                    }
                    HotTopics.Clear();
                    foreach (var item in result.Content.Data.HotTopic)
                    {
                        HotTopics.Add(item);
                    }
                }
                else
                {
                    // A Result other than 1 means the call went through but the server declined,
                    // so its own message is shown and the cached lists stay.
                    ToastManager.Show(result.Content.Message);
                }
            }
            else
            {
                // The transport-level error is shown when the request itself did not succeed.
                ToastManager.Show(result.ErrorMessage);
            }
            // No branch returns early, so the indicator is hidden after success and after either
            // kind of failure.
            HideIndicator();
        }

    }
}
