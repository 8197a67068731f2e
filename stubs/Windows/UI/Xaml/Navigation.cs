// Stand-in of the Windows Runtime (not on these machines): page navigation kinds.
namespace Windows.UI.Xaml.Navigation
{
    public enum NavigationMode { New, Back, Forward, Refresh }

    public enum NavigationCacheMode { Disabled, Required, Enabled }
}
