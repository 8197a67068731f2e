/*
 * Loads the description of one group and exposes it through GroupInfo for binding. When the view
 * loads, Load shows a busy indicator and asks the group service for the group in GroupId, using
 * the current user's auth. On a Result of 1 it stores the returned group info. Otherwise it toasts
 * the server message, a fallback text or the transport error, and then hides the indicator.
 */
using System;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.Group
{
    public class GroupDescViewModel : ViewModelBase
    {
        private Domain.Models.Group.GroupInfo groupInfo;

        public string Title { get; set; }
        public string GroupId { get; set; }

        public string Desc { get; set; }

        public Domain.Models.Group.GroupInfo GroupInfo
        {
            get { return groupInfo; }
            set
            {
                // Notification fires only when the reference changes, so assigning the same object
                // again does not refresh bindings.
                if (groupInfo != value)
                {
                    groupInfo = value;
                    NotifyOfPropertyChange(() => GroupInfo);
                }
            }
        }

        readonly IGroupService groupService;

        public GroupDescViewModel(IGroupService groupService)
        {
            this.groupService = groupService;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            Load();
        }

        public async void Load()
        {
            ShowIndicator("正在加载");
            // GroupId must be set before the view loads, for example by the WithParam navigation
            // in GroupDetailViewModel.
            var result = await groupService.GetGroupDesc(UserInfoManager.User.Auth, GroupId);

            if (result.IsSuccess)
            {
                if (result.Content.Result == 1)
                {
                    GroupInfo = result.Content.Data.GroupInfo;
                }
                else if (!string.IsNullOrEmpty(result.Content.Message))
                {
                    ToastManager.Show(result.Content.Message, null);
                }
                else
                {
                    ToastManager.Show("数据加载失败", null);
                }
            }
            else
            {
                ToastManager.Show(result.ErrorMessage, null);
            }

            HideIndicator();
        }
    }
}
