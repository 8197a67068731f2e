/*
 * Page whose code only loads its XAML layout when constructed.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class AboutView : PageBase
    {
        public AboutView()
        {
            InitializeComponent();
        }
    }
}
