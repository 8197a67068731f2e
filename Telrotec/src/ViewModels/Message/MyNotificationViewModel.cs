/*
 * Shows the user's notification messages page by page and opens a tapped message according to its
 * Goto value. Loading goes through the base RequestItems. It gets one loader for the first page,
 * one for further pages, and a callback that stores the sender info from the response in Sender.
 */
using Caliburn.Micro;
using Telrotec.Domain.Interface;
using Telrotec.Domain.Models;
using Telrotec.ViewModels.Common;
using Telrotec.ViewModels.Write;
using Calnotec.Utility.Extensions;

namespace Telrotec.ViewModels.Message
{
    public class MyNotificationViewModel : ViewModelBase
    {
        private readonly IMessageService messageService;

        private UserInfo sender;

        public ObservableCollectionExt<NotifyMessage> Messages { get; set; }

        public UserInfo Sender
        {
            get { return sender; }
            set
            {
                sender = value;
                NotifyOfPropertyChange("Sender");
            }
        }

        public MyNotificationViewModel(IMessageService messageService)
        {
            this.messageService = messageService;
            // Each page requests 20 messages.
            this.Messages = new ObservableCollectionExt<NotifyMessage> { PageCount = 20 };
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            this.RequestMessage("Refresh");
            this.ProgressIndicatorText = "正在刷新";
        }

        public void RequestMessage(string type)
        {
            // The first-page loader always starts at offset 0, and the next-page loader starts at
            // the number already loaded. With 40 messages shown, the next request asks for 20
            // items from offset 40.
            this.RequestItems(this.Messages
                                   , type
                                   , () => this.messageService.GetNotifyMessages(this.UserInfoManager.User.Auth, 0, this.Messages.PageCount)
                                   , result => this.Sender = result.Data.SendUserInfo
                                   , count => this.messageService.GetNotifyMessages(this.UserInfoManager.User.Auth, this.Messages.Count, this.Messages.PageCount));
        }

        public void MessageTapped(NotifyMessage message)
        {
            if (!string.IsNullOrEmpty(message.Goto))
            {
                // Only "outside" and "writing" lead anywhere. "outside" opens the web view and
                // needs a non-empty Url. Any other Goto value is ignored.
                switch (message.Goto)
                {
                    case "outside":
                        if (!string.IsNullOrEmpty(message.Url))
                            this.NavigationService.UriFor<WebViewViewModel>().WithParam(vm => vm.Url, message.Url).Navigate();
                        break;
                    case "writing":
                        this.NavigationService.UriFor<WriteHomeViewModel>().Navigate();
                        break;
                }
            }
        }
    }
}
