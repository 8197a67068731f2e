using Telrotec.Common;
using Windows.UI.Xaml.Navigation;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserFansView : PageBase
    {
        public UserFansView()
        {
            InitializeComponent();
            // Made anew for each navigation, so it shows the user it is handed, not the first one.
            NavigationCacheMode = NavigationCacheMode.Disabled;
        }
    }
}
