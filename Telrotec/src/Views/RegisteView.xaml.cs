/*
 * A PageBase page; its constructor only loads the layout from markup.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class RegisteView : PageBase
    {
        public RegisteView()
        {
            InitializeComponent();
        }
    }
}
