/*
 * Page class doing nothing more than initialising its XAML components.
 */
using Telrotec.Common;

namespace Telrotec.Views.Common
{
    public sealed partial class RecommendAppView : PageBase
    {
        public RecommendAppView()
        {
            InitializeComponent();
        }
    }
}
