using Telrotec.Common;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserFragmentView : PageBase
    {
        public UserFragmentView()
        {
            InitializeComponent();
        }
    }
}
