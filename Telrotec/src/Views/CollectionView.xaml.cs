/*
 * Page class that does nothing beyond building its XAML-defined content.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class CollectionView : PageBase
    {
        public CollectionView()
        {
            InitializeComponent();
        }
    }
}
