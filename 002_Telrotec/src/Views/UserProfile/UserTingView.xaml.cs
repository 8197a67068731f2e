using Telrotec.Common;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserTingView : PageBase
    {
        public UserTingView()
        {
            InitializeComponent();
        }
    }
}
