/*
 * Page whose code-behind does nothing but load its XAML layout.
 */
using Telrotec.Common;

namespace Telrotec.Views.Group
{
    public sealed partial class GroupDetailView : PageBase
    {
        public GroupDetailView()
        {
            InitializeComponent();
        }
    }
}
