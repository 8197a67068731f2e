using Telrotec.Common;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserFavTingView : PageBase
    {
        public UserFavTingView()
        {
            InitializeComponent();
        }
    }
}
