/*
 * Page class with a constructor that just loads its components.
 */
using Telrotec.Common;

namespace Telrotec.Views.Group
{
    public sealed partial class GroupListView : PageBase
    {
        public GroupListView()
        {
            InitializeComponent();
        }
    }
}
