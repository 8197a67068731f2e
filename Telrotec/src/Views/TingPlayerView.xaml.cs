/*
 * A PageBase page whose constructor only loads the layout its markup declares.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class TingPlayerView : PageBase
    {
        public TingPlayerView()
        {
            InitializeComponent();
        }
    }
}
