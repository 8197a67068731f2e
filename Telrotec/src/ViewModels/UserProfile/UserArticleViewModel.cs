/*
 * Lists articles written by one user, 20 per page, through the user service. The caller sets
 * UserId before the view loads. Loading triggers a refresh that fetches from offset 0. The paging
 * callback fetches the next page using the current item count as the offset.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Calnotec.Utility.Extensions;
using System;
using System.Linq;

namespace Telrotec.ViewModels.UserProfile
{
    public class UserArticleViewModel : ViewModelBase
    {
        #region 数据、属性列表
        public int UserId { get; set; }

        public string UserName { get; set; }

        public ObservableCollectionExt<Fragment> Items { get; set; }

        private readonly IUserService userService = null;
        #endregion

        public UserArticleViewModel(IUserService userService)
        {
            this.userService = userService;
            Items = new ObservableCollectionExt<Fragment>() { PageCount = 20 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestItem("Refresh");
            ProgressIndicatorText = "正在刷新";
        }

        #region 数据请求
        public void RequestItem(string type)
        {
            // The next-page offset is Items.Count, so with 40 items loaded the request asks for 20
            // items starting at 40.
            this.RequestItems(Items, type,
                () => { return userService.GetUserArticle(UserId, 0, Items.PageCount); },
                null,
                (count) => { return userService.GetUserArticle(UserId, Items.Count, Items.PageCount); });
        }
        #endregion
    }
}
