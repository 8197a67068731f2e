/*
 * Page whose constructor loads its declared content and nothing more.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class HotUserView : PageBase
    {
        public HotUserView()
        {
            InitializeComponent();
        }
    }
}
