/*
 * Lists one user's fragments in pages of 20 through the fragment service. UserId must be set
 * before the view loads, because loading refreshes from offset 0. Later pages use the number of
 * fragments already loaded as the offset.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.Domain.Service;
using Calnotec.Utility.Extensions;
using System;
using System.Linq;

namespace Telrotec.ViewModels.UserProfile
{
    public class UserFragmentViewModel : ViewModelBase
    {
        private readonly IFragmentService fragmentService = null;

        public ObservableCollectionExt<Fragment> Fragments { get; set; }

        public int UserId { get; set; }

        public string UserName { get; set; }

        public UserFragmentViewModel(IFragmentService fragmentService)
        {
            this.fragmentService = fragmentService;
            // PageCount sets the size of every request, 20 fragments.
            Fragments = new ObservableCollectionExt<Fragment>() { PageCount = 20 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestFragment("Refresh");
            ProgressIndicatorText = "正在刷新";
        }

        #region 数据请求
        public void RequestFragment(string type)
        {
            // The next-page offset comes from Fragments.Count, so after a first page of 20 the
            // second request starts at 20.
            this.RequestItems(Fragments, type,
                () => { return fragmentService.GetUserFragment(UserId, 0, Fragments.PageCount); },
                null,
                (count) => { return fragmentService.GetUserFragment(UserId, Fragments.Count, Fragments.PageCount); });
        }
        #endregion
    }
}
