/*
 * A PageBase page; its constructor only loads the layout from markup.
 */
using Telrotec.Common;

namespace Telrotec.Views.Message
{
    public sealed partial class MyRecommendView : PageBase
    {
        public MyRecommendView()
        {
            InitializeComponent();
        }
    }
}
