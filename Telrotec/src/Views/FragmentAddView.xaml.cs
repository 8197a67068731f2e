/*
 * Page whose only code loads the layout defined in XAML.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class FragmentAddView : PageBase
    {
        public FragmentAddView()
        {
            InitializeComponent();
        }
    }
}
