/*
 * A PageBase page whose constructor only loads its markup-declared layout.
 */
using Telrotec.Common;

namespace Telrotec.Views.Reading
{
    public sealed partial class HotArticleView : PageBase
    {
        public HotArticleView()
        {
            InitializeComponent();
        }
    }
}
