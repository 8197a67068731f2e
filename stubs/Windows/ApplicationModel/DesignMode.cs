// Stand-in of the Windows Runtime (not on these machines): the app never runs in a designer here.
namespace Windows.ApplicationModel
{
    public static partial class DesignMode
    {
        public static bool DesignModeEnabled
        {
            get { return false; }
        }
    }
}
