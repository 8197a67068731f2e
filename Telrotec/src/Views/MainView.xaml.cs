/*
 * A PageBase page whose constructor only loads its markup-defined layout.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class MainView : PageBase
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
