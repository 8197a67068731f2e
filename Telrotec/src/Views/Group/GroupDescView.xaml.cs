/*
 * Page class whose constructor only initialises its declared markup.
 */
using Telrotec.Common;

namespace Telrotec.Views.Group
{
    public sealed partial class GroupDescView : PageBase
    {
        public GroupDescView()
        {
            InitializeComponent();
        }
    }
}
