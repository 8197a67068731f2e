/*
 * Page class whose code-behind just builds the layout from markup.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class LoginView : PageBase
    {
        public LoginView()
        {
            InitializeComponent();
        }
    }
}
