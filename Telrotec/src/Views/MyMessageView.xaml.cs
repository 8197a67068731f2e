/*
 * A PageBase page whose constructor only builds the content its markup declares.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class MyMessageView : PageBase
    {
        public MyMessageView()
        {
            InitializeComponent();
        }
    }
}
