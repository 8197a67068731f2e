/*
 * Page that only constructs its declared layout, adding no logic.
 */
using Telrotec.Common;

namespace Telrotec.Views.Common
{
    public sealed partial class SettingView : PageBase
    {
        public SettingView()
        {
            InitializeComponent();
        }
    }
}
