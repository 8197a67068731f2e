/*
 * Closes a view hosted in a popup by running the animator's exit animation with the popup's
 * closing as the completion callback.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;

namespace Calnotec.Utility.Helpers
{
    public class WindowManager : IWindowManager
    {
        readonly IPopupAnimator popupAnimator;
        readonly Popup popup;
        readonly FrameworkElement host;
        readonly FrameworkElement view;

        public WindowManager(FrameworkElement host, FrameworkElement view, Popup popup, IPopupAnimator popupAnimator)
        {
            this.host = host;
            this.view = view;
            this.popup = popup;
            this.popupAnimator = popupAnimator;
        }

        public void Close()
        {
            // IsOpen is set to false only if the animator invokes the callback, so the view stays
            // on screen until the exit completes.
            popupAnimator.Exit(host, view, () => popup.IsOpen = false);
        }
    }
}
