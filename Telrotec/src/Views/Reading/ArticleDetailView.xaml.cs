/*
 * A PageBase page; its only code loads the layout defined in markup.
 */
using Telrotec.Common;

namespace Telrotec.Views.Reading
{
    public sealed partial class ArticleDetailView : PageBase
    {
        public ArticleDetailView()
        {
            InitializeComponent();
        }
    }
}
