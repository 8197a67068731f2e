/*
 * Page that only builds the content declared in its markup.
 */
using Telrotec.Common;

namespace Telrotec.Views.Group
{
    public sealed partial class GroupHomeView : PageBase
    {
        public GroupHomeView()
        {
            InitializeComponent();
        }
    }
}
