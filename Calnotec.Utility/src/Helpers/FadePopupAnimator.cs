namespace Calnotec.Utility.Helpers
{
    using System;
    using Windows.UI.Xaml;

    /// <summary>
    /// Provides a fade animator for <see cref="PopupPresenter"/>.
    /// </summary>
    public class FadePopupAnimator : IPopupAnimator
    {
        /// <summary>
        /// The same 0.15 seconds (150 ms) serves enter and exit, so a popup appears and disappears
        /// at matching speed.
        /// </summary>
        private const double DURATION_SECONDS = 0.15;

        /// <summary>
        /// The enter animation.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="view">The view.</param>
        /// <param name="complete">The animation complete callback.</param>
        public void Enter(FrameworkElement host, FrameworkElement view, Action complete)
        {
            AnimationHelper.FadeIn(view, TimeSpan.FromSeconds(DURATION_SECONDS), complete);
        }

        /// <summary>
        /// The exit animation.
        /// </summary>
        /// <param name="host">The host popup host</param>
        /// <param name="view">The view to remove.</param>
        /// <param name="complete">The animation complete callback.</param>
        public void Exit(FrameworkElement host, FrameworkElement view, Action complete)
        {
            // complete runs only after the view has faded to 0 and been collapsed. host is not
            // used.
            AnimationHelper.FadeOut(view, TimeSpan.FromSeconds(DURATION_SECONDS), complete);
        }
    }
}
