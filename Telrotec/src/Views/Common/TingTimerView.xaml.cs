/*
 * Page whose constructor builds the XAML content and nothing else.
 */
using Telrotec.Common;

namespace Telrotec.Views.Common
{
    public sealed partial class TingTimerView : PageBase
    {
        public TingTimerView()
        {
            InitializeComponent();
        }
    }
}
