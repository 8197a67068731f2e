/*
 * Page that builds its XAML components and adds no behaviour.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class FragmentListView : PageBase
    {
        public FragmentListView()
        {
            InitializeComponent();
        }
    }
}
