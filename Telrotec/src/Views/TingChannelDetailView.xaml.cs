/*
 * A PageBase page; its only code loads the layout defined in markup.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class TingChannelDetailView : PageBase
    {
        public TingChannelDetailView()
        {
            InitializeComponent();
        }
    }
}
