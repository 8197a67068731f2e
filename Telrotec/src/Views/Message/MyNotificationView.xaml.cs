/*
 * A PageBase page whose constructor only builds its markup-defined content.
 */
using Telrotec.Common;

namespace Telrotec.Views.Message
{
    public sealed partial class MyNotificationView : PageBase
    {
        public MyNotificationView()
        {
            InitializeComponent();
        }
    }
}
