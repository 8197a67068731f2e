/*
 * Page whose code-behind just loads the layout from its markup.
 */
using Telrotec.Common;

namespace Telrotec.Views.Common
{
    public sealed partial class PublishCommentView : PageBase
    {
        public PublishCommentView()
        {
            InitializeComponent();
        }
    }
}
