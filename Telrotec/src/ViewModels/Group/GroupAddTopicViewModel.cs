/*
 * Holds a title and body for a new topic in the group given by GroupId, and each setter raises a
 * change notification on every assignment. Publish only shows a fixed toast and sends nothing.
 */
using Calnotec.Utility.Helpers;

namespace Telrotec.ViewModels.Group
{
    public class GroupAddTopicViewModel : ViewModelBase
    {
        public string GroupId { get; set; }

        string title;
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                NotifyOfPropertyChange("Title");
            }
        }

        string content;
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
                NotifyOfPropertyChange("Content");
            }
        }

        public GroupAddTopicViewModel()
        {

        }

        public void Publish()
        {
            // No request is made here; the toast text is all that happens.
            ToastManager.Show("publish");
        }
    }
}
