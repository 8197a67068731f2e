/*
 * A PageBase page whose only code loads its markup-defined layout.
 */
using Telrotec.Common;

namespace Telrotec.Views.Message
{
    public sealed partial class MyCommentView : PageBase
    {
        public MyCommentView()
        {
            InitializeComponent();
        }
    }
}
