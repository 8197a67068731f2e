/*
 * Page class with no logic of its own beyond InitializeComponent.
 */
using Telrotec.Common;

namespace Telrotec.Views.Common
{
    public sealed partial class CommentView : PageBase
    {
        public CommentView()
        {
            InitializeComponent();
        }
    }
}
