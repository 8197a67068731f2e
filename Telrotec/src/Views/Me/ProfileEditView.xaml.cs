/*
 * A PageBase page; its constructor only loads the layout declared in markup.
 */
using Telrotec.Common;

namespace Telrotec.Views.Me
{
    public sealed partial class ProfileEditView : PageBase
    {
        public ProfileEditView()
        {
            InitializeComponent();
        }
    }
}
