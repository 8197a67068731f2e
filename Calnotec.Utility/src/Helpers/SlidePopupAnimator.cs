/*
 * Implements IPopupAnimator with paired 0.30-second AnimationHelper animations: Enter fades in the
 * host while sliding in the view, and Exit does the reverse. Only the view's slide receives
 * complete, so the callback follows the slide and not the host fade.
 */
using System;
using Windows.UI.Xaml;

namespace Calnotec.Utility.Helpers
{
    public class SlidePopupAnimator : IPopupAnimator
    {
        const double DURATION = 0.30;

        public SlidePopupAnimator()
        {
        }

        public void Enter(FrameworkElement host, FrameworkElement view, Action complete = null)
        {
            AnimationHelper.FadeIn(host, TimeSpan.FromSeconds(DURATION), null);
            AnimationHelper.SlideIn(view, TimeSpan.FromSeconds(DURATION), complete);
        }

        public void Exit(FrameworkElement host, FrameworkElement view, Action complete = null)
        {
            AnimationHelper.FadeOut(host, TimeSpan.FromSeconds(DURATION), null);
            AnimationHelper.SlideOut(view, TimeSpan.FromSeconds(DURATION), complete);
        }
    }
}
