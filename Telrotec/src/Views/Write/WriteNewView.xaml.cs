/*
 * A PageBase page whose constructor only builds the content its markup declares.
 */
using Telrotec.Common;

namespace Telrotec.Views.Write
{
    public sealed partial class WriteNewView : PageBase
    {
        public WriteNewView()
        {
            InitializeComponent();
        }
    }
}
