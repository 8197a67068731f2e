/*
 * Shows a list of writing categories fetched from a write service once the view loads, and lets
 * the view expand or collapse a sub-item under a tapped category. A tapped category also leads to
 * a new-post page, carrying its title, source and id, but only when a user is logged in.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.Write
{
    public class WriteHomeViewModel : ViewModelBase
    {
        private readonly IWriteService writeService;
        public WriteHomeViewModel(IWriteService writeService)
        {
            this.writeService = writeService;
            Items = new ObservableCollection<WriteCategoryInfo>();
        }

        public ObservableCollection<WriteCategoryInfo> Items { get; set; }

        /// <summary>
        /// The four categories are appended in a fixed order, and only on a successful request; a
        /// failure leaves the list unchanged and shows the service's error message.
        /// </summary>
        protected async override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            var requestResult = await writeService.GetHomeInfo();
            if (requestResult.IsSuccess)
            {
                Items.Add(requestResult.Content.Data.Wordcard);
                Items.Add(requestResult.Content.Data.Feeling);
                Items.Add(requestResult.Content.Data.Create);
                Items.Add(requestResult.Content.Data.Notebook);
            }
            else
            {
                ToastManager.Show(requestResult.ErrorMessage);
            }


        }

        public void WriteCategoryTitleTapped(WriteCategoryInfo writeCategoryInfo)
        {
            // An entry with a null Title sharing the tapped item's Postsfrom is treated as that
            // category's expanded sub-item, so tapping toggles it.
            var existItem = Items.FirstOrDefault(i => i.Title == null && i.Postsfrom == writeCategoryInfo.Postsfrom);
            if (existItem != null)
            {
                Items.Remove(existItem);
            }
            else
            {
                // Puts the sub-item directly after its parent, e.g. a parent at index 1 gives
                // index 2; a parent not in the list gives IndexOf -1, so index 0.
                var index = Items.IndexOf(writeCategoryInfo) + 1;
                Items.Insert(index, writeCategoryInfo.SubItem);
            }
        }

        public void WriteCategoryContentTapped(WriteCategoryInfo writeCategoryInfo)
        {

        }

        public void Nav2WriteNew(WriteCategoryInfo writeCategoryInfo)
        {
            if(writeCategoryInfo.Postsfrom.Equals("note"))
            {
                writeCategoryInfo.FromId = "5432a1cc8ead0eac1a000027";
            }

            if (UserInfoManager.IsLog)
            {
                // The three values become navigation parameters on the new page's view model.
                this.NavigationService.UriFor<WriteNewViewModel>().WithParam(vm => vm.Title, writeCategoryInfo.Title)
                .WithParam(vm => vm.PostFrom, writeCategoryInfo.Postsfrom).WithParam(vm => vm.FromId, writeCategoryInfo.FromId).Navigate();
            }else 
            {
                ToastManager.Show("你还没有登陆哦");
            }
        }
    }
}
