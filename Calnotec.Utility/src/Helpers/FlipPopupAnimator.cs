namespace Calnotec.Utility.Helpers
{
    using System;
    using Windows.UI.Xaml;

    /// <summary>
    /// Provides a flip animator for <see cref="PopupPresenter"/>
    /// </summary>
    public class FlipPopupAnimator : IPopupAnimator
    {
        /// <summary>
        /// 0.15 seconds, as in the fade animator, for both halves of the flip.
        /// </summary>
        private const double DURATION_SECONDS = 0.15;

        /// <summary>
        /// The enter animation.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="view">The view.</param>
        /// <param name="complete">The animation complete callback.</param>
        public void Enter(FrameworkElement host, FrameworkElement view, Action complete = null)
        {
            AnimationHelper.FlipIn(view, TimeSpan.FromSeconds(DURATION_SECONDS), complete);
        }

        /// <summary>
        /// The exit animation.
        /// </summary>
        /// <param name="host">The host popup host</param>
        /// <param name="view">The view to remove.</param>
        /// <param name="complete">The animation complete callback.</param>
        public void Exit(FrameworkElement host, FrameworkElement view, Action complete = null)
        {
            // FlipOut rotates the projection that FlipIn put on the view, so Exit expects Enter to
            // have run on the same view first.
            AnimationHelper.FlipOut(view, TimeSpan.FromSeconds(DURATION_SECONDS), complete);
        }
    }
}
