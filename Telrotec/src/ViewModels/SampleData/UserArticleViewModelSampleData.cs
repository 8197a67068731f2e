/*
 * User article view model with a null service and a preset user name.
 */
using Telrotec.ViewModels.UserProfile;

namespace Telrotec.ViewModels.SampleData
{
    public class UserArticleViewModelSampleData : UserArticleViewModel
    {
        public UserArticleViewModelSampleData()
            : base(null)
        {
            UserName = "示例用户";
        }
    }
}
