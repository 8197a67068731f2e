/*
 * Page class that loads its markup and holds no other code.
 */
using Telrotec.Common;

namespace Telrotec.Views.Common
{
    public sealed partial class WebViewView : PageBase
    {
        public WebViewView()
        {
            InitializeComponent();
        }
    }
}
