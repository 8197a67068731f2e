/*
 * A PageBase page whose constructor only loads its markup-declared layout.
 */
using Telrotec.Common;

namespace Telrotec.Views.Write
{
    public sealed partial class WriteEditView : PageBase
    {
        public WriteEditView()
        {
            InitializeComponent();
        }
    }
}
