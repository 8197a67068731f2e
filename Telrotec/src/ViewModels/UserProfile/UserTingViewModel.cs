/*
 * Lists a user's ting items in pages of 20. It passes refresh and load-more requests to the base
 * RequestItems helper, along with service calls that fetch either from offset 0 or from the
 * current item count. Tapping an item opens the player with the play info of every loaded item,
 * starting at the tapped one.
 */
using HtmlAgilityPack;
using Telrotec.Domain;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.UI.Extensions;
using Calnotec.Utility;
using Calnotec.Utility.Extensions;
using Calnotec.Utility.Helpers;
using System;
using System.Linq;

namespace Telrotec.ViewModels.UserProfile
{
    public class UserTingViewModel : ViewModelBase
    {


        #region Property
        public ObservableCollectionExt<Fragment> Tings { get; set; }

        public int UserId { get; set; }

        public String UserName { get; set; }

        #endregion

        #region private
        private readonly IUserService userService;

        #endregion

        #region construct
        public UserTingViewModel(IUserService userService)
        {
            this.userService = userService;
            // PageCount is both the page size sent to the service and the value used to compute
            // load-more offsets.
            this.Tings = new ObservableCollectionExt<Fragment>()
            {
                PageCount = 20
            };

        }
        #endregion

        #region method

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            this.RequestTing("Refresh");
            this.ProgressIndicatorText = "正在刷新";
        }

        public void RequestTing(String type)
        {
            // Refresh always fetches from offset 0. Load-more uses the number of items already
            // held as the offset, so with 20 loaded it requests 20 items starting at 20. The count
            // argument passed to that lambda is ignored.
            this.RequestItems<Fragment>(this.Tings, type
           , () => userService.GetUserTing(this.UserId, 0, this.Tings.PageCount)
           , null
           , (count) => userService.GetUserTing(this.UserId, this.Tings.Count, this.Tings.PageCount)
           , null);
        }

        public void TingClick(Fragment fragment)
        {
            // The player receives only the items loaded so far, in list order. PlayInfo then marks
            // the tapped item as the one to start with.
            this.NavigationService.Navigate<TingPlayerViewModel>((vm) =>
            {
                foreach (var item in this.Tings)
                {
                    vm.Tings.Add(item.PlayInfo);
                }
                vm.PlayInfo = fragment.PlayInfo;
            });
        }
        #endregion
    }
}
