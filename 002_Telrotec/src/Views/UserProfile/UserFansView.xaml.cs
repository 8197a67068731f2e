using Telrotec.Common;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserFansView : PageBase
    {
        public UserFansView()
        {
            InitializeComponent();
        }
    }
}
