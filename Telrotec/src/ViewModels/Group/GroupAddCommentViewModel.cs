/*
 * Holds the text of a group comment, together with the identifiers and user name that callers set
 * through public properties. The view model receives the common service and the user info manager
 * through its constructor. Publish shows a progress indicator and then hides it again.
 */
using Telrotec.Domain.Interface;
using Telrotec.Domain.Service;
using Telrotec.Utility;
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.Group
{
    public class GroupAddCommentViewModel : ViewModelBase
    {
        private readonly ICommonService commonService;
        private readonly UserInfoManager userInfoManager;

        public string ContentId { get; set; }
        public string ReContentId { get; set; }
        public int ReUserId { get; set; }
        public string ReUserName { get; set; }

        string text = string.Empty;

        public GroupAddCommentViewModel(ICommonService commonService, UserInfoManager userInfoManager)
        {
            this.commonService = commonService;
            this.userInfoManager = userInfoManager;
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // Notifies on every assignment, even when the value is unchanged, because there is
                // no equality check here.
                this.text = value;
                this.NotifyOfPropertyChange("Text");
            }
        }

        public async void Publish()
        {
            ShowIndicator("正在发表");
            HideIndicator();
        }

    }
}
