/*
 * Page that constructs its markup content and contains no logic.
 */
using Telrotec.Common;

namespace Telrotec.Views.Group
{
    public sealed partial class GroupTopicView : PageBase
    {
        public GroupTopicView()
        {
            InitializeComponent();
        }
    }
}
