using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.Write
{
    /// <summary>
    /// Writes a piece for a writing category: saves it as a draft or publishes it.
    /// </summary>
    public class WriteEditViewModel : ViewModelBase
    {
        private readonly IWriteService writeService;
        private readonly IDraftService draftService;
        private readonly IEventAggregator eventAggregator;

        public WriteEditViewModel(IWriteService writeService, IDraftService draftService, IEventAggregator eventAggregator)
        {
            this.writeService = writeService;
            this.draftService = draftService;
            this.eventAggregator = eventAggregator;
        }

        public string Title { get; set; }

        public string Content { get; set; }

        public string ContentId { get; set; }

        public string DraftId { get; set; }

        public string PostFrom { get; set; }

        public string FromId { get; set; }

        /// <summary>
        /// Saves the draft; a new one gets its draft id here. The drafts list is told to refresh.
        /// </summary>
        public async void Save()
        {
            await Request(draftService.Save(UserInfoManager.User.Auth, Title, Content, ContentId, DraftId, FromId, PostFrom), result =>
            {
                if (result.Result == 1)
                {
                    DraftId = result.Data;
                    ToastManager.Show("草稿已保存");
                    eventAggregator.PublishOnUIThreadAsync(DraftId);
                }
                else
                {
                    ToastManager.Show(result.Message);
                }
            });
        }

        /// <summary>
        /// Publishes through a draft, which names the article an edit changes (AddArticle sends no
        /// contentid); an edit of a published article without a draft is saved first, while a new
        /// piece is published without one. The drafts list is told to refresh.
        /// </summary>
        public async void Publish()
        {
            if (string.IsNullOrEmpty(DraftId) && !string.IsNullOrEmpty(ContentId))
            {
                await Request(draftService.Save(UserInfoManager.User.Auth, Title, Content, ContentId, DraftId, FromId, PostFrom), result => DraftId = result.Data);
            }
            await Request(writeService.AddArticle(UserInfoManager.User.Auth, Content, DraftId, FromId, PostFrom, Title), result =>
            {
                ToastManager.Show(result.Result == 1 ? "发表成功" : result.Message);
                if (result.Result == 1)
                {
                    eventAggregator.PublishOnUIThreadAsync(DraftId ?? string.Empty);
                    NavigationService.GoBack();
                }
            });
        }
    }
}
