/*
 * A PageBase page whose constructor does nothing beyond loading its markup-defined layout.
 */
using Telrotec.Common;

namespace Telrotec.Views.Reading
{
    public sealed partial class ReadCategoryDetailView : PageBase
    {
        public ReadCategoryDetailView()
        {
            InitializeComponent();
        }
    }
}
