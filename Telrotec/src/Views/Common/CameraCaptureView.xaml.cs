/*
 * Page whose constructor only loads the markup declared for it.
 */
using Telrotec.Common;

namespace Telrotec.Views.Common
{
    public sealed partial class CameraCaptureView : PageBase
    {
        public CameraCaptureView()
        {
            InitializeComponent();
        }
    }
}
