/*
 * A PageBase page; construction only builds its markup-defined layout.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class TingRadioDetailView : PageBase
    {
        public TingRadioDetailView()
        {
            InitializeComponent();
        }
    }
}
