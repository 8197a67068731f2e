/*
 * A PageBase page whose constructor only builds its markup-declared content.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class SearchView : PageBase
    {
        public SearchView()
        {
            InitializeComponent();
        }
    }
}
