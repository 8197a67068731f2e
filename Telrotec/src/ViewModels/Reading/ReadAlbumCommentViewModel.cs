/*
 * Shows a paged list of comments for the album in AlbumId, loaded through the read service with
 * the current user's auth. AlbumId has to be set before the view loads, because loading starts the
 * first request at once.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Calnotec.Utility.Extensions;

namespace Telrotec.ViewModels.Reading
{
    public class ReadAlbumCommentViewModel:ViewModelBase
    {
        private readonly IReadService readService;
        public ReadAlbumCommentViewModel(IReadService readService)
        {
            this.readService = readService;
            Items = new ObservableCollectionExt<FragmentComment> { PageCount = 20 };
        }

        public string AlbumId { get; set; }
        public ObservableCollectionExt<FragmentComment> Items { get; set; }


        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            RequestItem("Refresh");
            ProgressIndicatorText = "正在刷新";
        }


        public void RequestItem(string type)
        {
            // The first page starts at offset 0, and the next-page fetch uses the current Items
            // count as its offset with a page size of 20; no cache hooks are passed here.
            this.RequestItems(Items, type,
            () =>
            {
                return readService.GetAlbumComment(UserInfoManager.User.Auth, AlbumId, 0, Items.PageCount);
            },
            null,
            (int count) =>
            {
                return readService.GetAlbumComment(UserInfoManager.User.Auth, AlbumId, count, Items.PageCount);
            },
            null);
        }
    }
}
