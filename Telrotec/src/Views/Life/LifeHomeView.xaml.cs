/*
 * Page that only initialises its XAML components when it is created.
 */
using Telrotec.Common;

namespace Telrotec.Views.Life
{
    public sealed partial class LifeHomeView : PageBase
    {
        public LifeHomeView()
        {
            InitializeComponent();
        }
    }
}
