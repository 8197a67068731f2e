/*
 * A PageBase page whose only code loads the layout its markup defines.
 */
using Telrotec.Common;

namespace Telrotec.Views.Reading
{
    public sealed partial class ReadAlbumDetailView : PageBase
    {
        public ReadAlbumDetailView()
        {
            InitializeComponent();
        }
    }
}
