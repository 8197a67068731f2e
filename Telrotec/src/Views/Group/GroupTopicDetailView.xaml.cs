/*
 * Page whose code only initialises the layout from its XAML.
 */
using Telrotec.Common;

namespace Telrotec.Views.Group
{
    public sealed partial class GroupTopicDetailView : PageBase
    {
        public GroupTopicDetailView()
        {
            InitializeComponent();
        }
    }
}
