using Telrotec.Common;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserFollowedView : PageBase
    {
        public UserFollowedView()
        {
            InitializeComponent();
        }
    }
}
