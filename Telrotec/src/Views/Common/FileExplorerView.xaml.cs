/*
 * Page that only builds its XAML content; behaviour lives elsewhere.
 */
using Telrotec.Common;

namespace Telrotec.Views.Common
{
    public sealed partial class FileExplorerView : PageBase
    {
        public FileExplorerView()
        {
            InitializeComponent();
        }
    }
}
