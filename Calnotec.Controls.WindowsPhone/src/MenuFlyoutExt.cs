/*
 * Holds handlers that disable the current page's BottomAppBar when the flyout opens and enable it
 * again when the flyout closes.
 */
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Calnotec.Controls
{
    public class MenuFlyoutExt: MenuFlyout
    {
        private void FlyoutExt_Closed(object sender, object e)
        {
            // The window content must be a Frame whose content is a Page, or the casts throw. A
            // null page or a missing app bar is skipped.
            var frame = (Frame)Window.Current.Content;
            var page = (Page)frame.Content;
            if (page != null)
            {
                if (page.BottomAppBar != null)
                    page.BottomAppBar.IsEnabled = true;
            }
        }

        private void FlyoutExt_Opened(object sender, object e)
        {
            var frame = (Frame)Window.Current.Content;
            var page = (Page)frame.Content;
            if (page != null)
            {
                if (page.BottomAppBar != null)
                    page.BottomAppBar.IsEnabled = false;
            }
        }
    }
}
