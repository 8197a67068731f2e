/*
 * A PageBase page; its only code loads the layout defined in markup.
 */
using Telrotec.Common;

namespace Telrotec.Views.Write
{
    public sealed partial class WriteHomeView : PageBase
    {
        public WriteHomeView()
        {
            InitializeComponent();
        }
    }
}
