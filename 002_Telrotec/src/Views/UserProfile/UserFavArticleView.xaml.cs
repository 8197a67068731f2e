using Telrotec.Common;

namespace Telrotec.Views.UserProfile
{
    public sealed partial class UserFavArticleView : PageBase
    {
        public UserFavArticleView()
        {
            InitializeComponent();
        }
    }
}
