/*
 * A PageBase page; construction only loads the layout its markup declares.
 */
using Telrotec.Common;

namespace Telrotec.Views.Message
{
    public sealed partial class MyLetterView : PageBase
    {
        public MyLetterView()
        {
            InitializeComponent();
        }
    }
}
