/*
 * A PageBase page; the constructor only loads its markup-defined layout.
 */
using Telrotec.Common;

namespace Telrotec.Views
{
    public sealed partial class MyDraftView : PageBase
    {
        public MyDraftView()
        {
            InitializeComponent();
        }
    }
}
