/*
 * A PageBase page whose only code loads the layout declared in markup.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class MomentView : PageBase
    {
        public MomentView()
        {
            InitializeComponent();
        }
    }
}
