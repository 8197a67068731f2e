/*
 * Page class doing no more than building its XAML-defined layout.
 */
using Telrotec.Common;

namespace Telrotec.Views.Group
{
    public sealed partial class MyGroupView : PageBase
    {
        public MyGroupView()
        {
            InitializeComponent();
        }
    }
}
