/*
 * A PageBase page; construction only builds the content declared in markup.
 */
using Telrotec.Common;

namespace Telrotec.Views.Reading
{
    public sealed partial class ReadAlbumCommentView : PageBase
    {
        public ReadAlbumCommentView()
        {
            InitializeComponent();
        }
    }
}
