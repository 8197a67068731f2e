/*
 * Publishes a comment or a reply. It sends the signed-in user's Auth, the bound Text, the content
 * id and the optional reply target (ReContentId, ReUserId) to the comment service. A busy
 * indicator is shown for the duration of the call. The page navigates back only when the service
 * succeeds and reports Result 1; otherwise the message is shown and the entered text stays.
 */
using Calnotec.Utility.Helpers;
using Telrotec.Domain.Interface;
using Telrotec.Utility;

namespace Telrotec.ViewModels.Common
{
    public class PublishCommentViewModel : ViewModelBase
    {
        private readonly ICommonService commonService;

        private readonly UserInfoManager userInfoManager;

        public string ContentId { get; set; }

        public string ReContentId { get; set; }

        public int ReUserId { get; set; }

        public string ReUserName { get; set; }

        public PublishCommentViewModel(ICommonService commonService, UserInfoManager userInfoManager)
        {
            this.commonService = commonService;
            this.userInfoManager = userInfoManager;
        }

        private string text = string.Empty;

        public string Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                // The property name is passed as a literal, so renaming Text would require
                // changing this string as well.
                this.NotifyOfPropertyChange("Text");
            }
        }

        public async void Publish()
        {
            ShowIndicator("正在发表");
            var result = await this.commonService.PublishComment(this.userInfoManager.User.Auth, Text, ContentId, ReContentId, ReUserId);
            if (result.IsSuccess)
            {
                // Any Result other than 1 shows the server's message but keeps the page open so
                // the user can try again.
                if (result.Content.Result == 1)
                {
                    ToastManager.Show(result.Content.Data.Msg);
                    this.NavigationService.GoBack();
                }
                else
                {
                    ToastManager.Show(result.Content.Data.Msg);
                }
            }
            else
            {
                ToastManager.Show(result.ErrorMessage);
            }
            // This runs after all three branches, so the indicator is hidden whatever the outcome.
            HideIndicator();
        }
    }
}
