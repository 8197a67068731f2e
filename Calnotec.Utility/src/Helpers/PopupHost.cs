/*
 * Ties a popup to its host element, view element and an IPopupAnimator. Close runs the animator's
 * exit on host and view, and sets IsOpen to false only when the animator invokes the completion
 * callback.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;

namespace Calnotec.Utility.Helpers
{
    public class PopupHost
    {
        private readonly IPopupAnimator popupAnimator;

        private readonly Popup popup;

        private readonly FrameworkElement host;

        private readonly FrameworkElement view;

        public PopupHost(FrameworkElement host, FrameworkElement view, IPopupAnimator popupAnimator, Popup popup)
        {
            this.host = host;
            this.view = view;
            this.popupAnimator = popupAnimator;
            this.popup = popup;
        }

        public void Close()
        {
            popupAnimator.Exit(host, view, () =>
            {
                popup.IsOpen = false;
            });
        }
    }
}
