using Telrotec.Common;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserArticleView : PageBase
    {
        public UserArticleView()
        {
            InitializeComponent();
        }
    }
}
