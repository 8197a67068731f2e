/*
 * Drives a group's detail page, which shows the group header, the user's membership and a paged
 * list of topics. On view load it issues a Refresh through RequestItems. Its first callback
 * fetches the group detail, which brings the info, the membership flag and the first topics. Its
 * last callback pages in further topics. Both reshape their responses into the list-result type
 * that the paging helper consumes. FollowButtonClick joins or leaves the group depending on
 * IsMember, and tapping a banner Rectangle navigates to GroupDescViewModel with the same GroupId.
 */
using System;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Models.Group;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Shapes;

namespace Telrotec.ViewModels.Group
{
    public class GroupDetailViewModel : ViewModelBase
    {
        readonly IGroupService groupService;

        private Domain.Models.Group.GroupInfo groupInfo;

        public string GroupId { get; set; }

        public Domain.Models.Group.GroupInfo GroupInfo
        {
            get { return groupInfo; }
            set
            {
                if (groupInfo != value)
                {
                    groupInfo = value;
                    NotifyOfPropertyChange(() => GroupInfo);
                }
            }
        }

        /// <summary>
        /// Set from the detail response and flipped locally after a successful join or exit, so the
        /// button state updates without reloading.
        /// </summary>
        private bool isMember;

        public bool IsMember
        {
            get { return isMember; }
            set
            {
                if (isMember != value)
                {
                    isMember = value;
                    NotifyOfPropertyChange(() => IsMember);
                }
            }
        }

        public ObservableCollectionExt<TopicInfo> Topics { get; set; }

        public GroupDetailViewModel(IGroupService groupService)
        {
            this.groupService = groupService;
            // PageCount 20 is the page size passed to GetGroupTopic when more topics are
            // requested.
            this.Topics = new ObservableCollectionExt<TopicInfo>()
            {
                PageCount = 20
            };

        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            this.RequestItem("Refresh");
        }

        public void RequestItem(string type)
        {
            // The first callback loads the detail page and the second receives count for further
            // pages. Both return the same wrapped list type, so the helper can treat them alike.
            this.RequestItems<TopicInfo>(this.Topics, type, async () =>
            {
                var result = await groupService.GetGroupDetail(UserInfoManager.User.Auth, GroupId);

                RequestResult<ApiResult<ListResult<TopicInfo>>> ret = null;

                if (result.IsSuccess)
                {
                    // Header and membership update only on Result 1. The list wrapper below is
                    // built for any successful response and carries Result and Message so the
                    // helper can decide what to do.
                    if (result.Content.Result == 1)
                    {
                        GroupInfo = result.Content.Data.GroupInfo;
                        IsMember = result.Content.Data.IsMember;
                    }

                    // Total is taken from the group's PostsNum, not from the number of topics
                    // returned.
                    ret = new RequestResult<ApiResult<ListResult<TopicInfo>>>()
                    {
                        Content = new ApiResult<ListResult<TopicInfo>>()
                        {
                            Data = new ListResult<TopicInfo>()
                            {
                                List = result.Content.Data.Topics,
                                Total = result.Content.Data.GroupInfo.PostsNum
                            },
                            Result = result.Content.Result,
                            Message = result.Content.Message
                        }
                    };
                }
                else
                {
                    ret = new RequestResult<ApiResult<ListResult<TopicInfo>>>()
                    {
                        ErrorMessage = result.ErrorMessage
                    };
                }

                return ret;
            }, null, async (count) =>
            {
                // count and Topics.PageCount are passed to GetGroupTopic as the paging arguments.
                var result = await groupService.GetGroupTopic(UserInfoManager.User.Auth, GroupId, count, Topics.PageCount);

                RequestResult<ApiResult<ListResult<TopicInfo>>> ret = null;

                if (result.IsSuccess)
                {
                    // Here Total is the size of the returned page, unlike the first load, which
                    // uses PostsNum.
                    ret = new RequestResult<ApiResult<ListResult<TopicInfo>>>()
                    {
                        Content = new ApiResult<ListResult<TopicInfo>>()
                        {
                            Data = new ListResult<TopicInfo>()
                            {
                                List = result.Content.Data.Topics,
                                Total = result.Content.Data.Topics.Count
                            },
                            Result = result.Content.Result,
                            Message = result.Content.Message
                        }
                    };
                }
                else
                {
                    ret = new RequestResult<ApiResult<ListResult<TopicInfo>>>()
                    {
                        ErrorMessage = result.ErrorMessage
                    };
                }

                return ret;
            });
        }

        /// <summary>
        /// Toggles membership: joins when not a member, otherwise calls ExitGroup to leave.
        /// </summary>
        public async void FollowButtonClick()
        {
            // A logged-out user only gets a toast, and no request is sent.
            if (UserInfoManager.IsLog)
            {
                // Taps are ignored until the detail load has stored group info.
                if (groupInfo != null)
                {
                    ShowIndicator("正在操作");

                    var result = default(RequestResult<ApiResult<OperationResult>>);

                    // IsMember selects the call. False joins and true exits, and both return the
                    // same operation result type.
                    if (IsMember == false)
                    {
                        result = await groupService.JoinGroup(UserInfoManager.User.Auth, GroupId);
                    }
                    else
                    {
                        result = await groupService.ExitGroup(UserInfoManager.User.Auth, GroupId);
                    }

                    if (result.IsSuccess)
                    {
                        if (result.Content.Result == 1)
                        {
                            // The flag flips only on Result 1, so a refused join or exit leaves
                            // the state unchanged. The server's message is shown either way.
                            this.IsMember = !this.IsMember;
                        }
                        ToastManager.Show(result.Content.Data.Msg, null);
                    }
                    else
                    {
                        ToastManager.Show(result.ErrorMessage, null);
                    }

                    HideIndicator();

                }
            }
            else
            {
                ToastManager.Show("你还没有登陆哦", null);
            }
        }

        public void BannerImgTapped(UIElement sender)
        {
            // Only a Rectangle sender navigates. The GroupId is passed so the description view can
            // load the same group.
            if (sender is Rectangle)
            {
                this.NavigationService.UriFor<GroupDescViewModel>()
                    .WithParam(vm => vm.GroupId, GroupId)
                    .Navigate();
            }
        }

        public void Publish()
        {
            ToastManager.Show("该功能正在完善，请耐心等待下个版本", null);
        }
    }
}
