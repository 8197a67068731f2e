using Telrotec.Common;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserProfileView : PageBase
    {
        public UserProfileView()
        {
            InitializeComponent();
        }
    }
}
