namespace Calnotec.Utility.Helpers
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Media.Animation;
    using System;

    /// <summary>
    /// Provides methods for showing and hiding UIElements with fade, flip and slide animations.
    /// </summary>
    public class AnimationHelper
    {
        #region Public Methods

        /// <summary>
        /// Shows the specified element by fading it in.
        /// </summary>
        /// <param name="element">The element to show.</param>
        /// <param name="duration">The duration of the animation.</param>
        /// <param name="action">The action to perform after the animation is completed.</param>
        public static void FadeIn(UIElement element, TimeSpan duration, Action action = null)
        {
            // default is simple fading in.
            Storyboard sb = CreateShowStoryboard(element, duration);

            // if a action was specified, add the callback
            // to the completed event of the storyboard
            if (action != null)
                sb.Completed += (s, e) => action();

            // animate
            sb.Begin();
        }

        /// <summary>
        /// Hides the specified element by fading it out.
        /// </summary>
        /// <param name="element">The element to hide.</param>
        /// <param name="duration">The duration of the animation.</param>
        /// <param name="action">The action to perform after the animation is completed.</param>
        public static void FadeOut(UIElement element, TimeSpan duration, Action action = null)
        {
            // default is simple fading out.
            Storyboard sb = CreateHideStoryboard(element, duration);

            // if a action was specified, add the callback
            // to the completed event of the storyboard
            if (action != null)
                sb.Completed += (s, e) => action();

            // animate
            sb.Begin();
        }

        /// <summary>
        /// Flips the element into view.
        /// </summary>
        /// <param name="element">The element to show.</param>
        /// <param name="duration">The duration of the animation.</param>
        /// <param name="action">The action to perform after the animation is completed.</param>
        public static void FlipIn(UIElement element, TimeSpan duration, Action action = null)
        {
            // The show storyboard already fades the element in and makes it visible. The rotation
            // added below runs with it over the same duration.
            Storyboard sb = CreateShowStoryboard(element, duration);

            // A fresh PlaneProjection replaces any existing projection, so every flip starts from
            // an untouched projection.
            element.Projection = new PlaneProjection();
            // At 90 degrees the element is edge-on, and at 0 it lies flat, so it swings into view.
            var rotationXFrom = new DoubleAnimation { Duration = duration, From = 90, To = 0 };

            Storyboard.SetTarget(rotationXFrom, element.Projection);
            Storyboard.SetTargetProperty(rotationXFrom, "RotationX");
            sb.Children.Add(rotationXFrom);

            // Completed fires once every child animation has finished, so the callback runs after
            // the full duration, not when Begin returns.
            if (action != null)
                sb.Completed += (sender, e) => action();

            sb.Begin();
        }

        /// <summary>
        /// flips the element out of view.
        /// </summary>
        /// <param name="element">The element to hide.</param>
        /// <param name="duration">The duration of the animation.</param>
        /// <param name="action">The action to perform after the animation is completed.</param>
        public static void FlipOut(UIElement element, TimeSpan duration, Action action = null)
        {
            Storyboard sb = CreateHideStoryboard(element, duration);

            var rotationXTo = new DoubleAnimation { Duration = duration, From = 0, To = 90 };

            // This targets whatever Projection the element already has. The RotationX path needs
            // it to be a PlaneProjection, as FlipIn leaves it.
            Storyboard.SetTarget(rotationXTo, element.Projection);
            Storyboard.SetTargetProperty(rotationXTo, "RotationX");
            sb.Children.Add(rotationXTo);

            if (action != null)
                sb.Completed += (sender, e) => action();

            sb.Begin();
        }

        /// <summary>
        /// Slides the specified element into view.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="action">The action to perform after the animation is completed.</param>
        public static void SlideIn(UIElement element, TimeSpan duration, Action action = null)
        {
            // An existing CompositeTransform is reused so its other values are kept. Any other
            // kind of transform is replaced.
            element.RenderTransform = element.RenderTransform is CompositeTransform ? element.RenderTransform : new CompositeTransform();

            // Opacity and visibility come from the show storyboard. The keyframes below add a
            // slide up from 150 pixels below. EaseOut with exponent 6 covers most of the distance
            // early and settles slowly.
            Storyboard sb = CreateShowStoryboard(element, duration);

            // create the animation
            var translateYAnimation = new DoubleAnimationUsingKeyFrames()
            {
                KeyFrames =
                {
                    new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)), Value = 150 },
                    new EasingDoubleKeyFrame
                    {
                        KeyTime = KeyTime.FromTimeSpan(duration),
                        Value = 0,
                        EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseOut, Exponent = 6 }
                    }
                }
            };

            // set the target and target property
            Storyboard.SetTarget(translateYAnimation, element.RenderTransform);
            // TranslateY is animated directly on the transform object, which is why
            // RenderTransform had to be made a CompositeTransform first.
            Storyboard.SetTargetProperty(translateYAnimation, "TranslateY");

            // add the animation to the storyboard
            sb.Children.Add(translateYAnimation);

            // if a action was specified, add the callback
            // to the completed event of the storyboard
            if (action != null)
                sb.Completed += (sender, e) => action();

            // animate
            sb.Begin();
        }

        /// <summary>
        /// Slides the specified element out of view.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="action">The action to perform after the animation is completed.</param>
        public static void SlideOut(UIElement element, TimeSpan duration, Action action = null)
        {
            // This mirrors SlideIn and drops the element 150 pixels. EaseIn with exponent 6 keeps
            // it almost still at first, then accelerates at the end.
            Storyboard sb = CreateHideStoryboard(element, duration);

            // create the animation
            var translateYAnimation = new DoubleAnimationUsingKeyFrames()
            {
                KeyFrames =
                {
                    new EasingDoubleKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)), Value = 0 },
                    new EasingDoubleKeyFrame
                    {
                        KeyTime = KeyTime.FromTimeSpan(duration),
                        Value = 150,
                        EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseIn, Exponent = 6 }
                    }
                }
            };

            // set the target and target property
            Storyboard.SetTarget(translateYAnimation, element);
            // This path goes through the element's RenderTransform and needs it to be a
            // CompositeTransform, as SlideIn leaves it.
            Storyboard.SetTargetProperty(translateYAnimation, "(UIElement.RenderTransform).(CompositeTransform.TranslateY)");

            // add the animation to the storyboard
            sb.Children.Add(translateYAnimation);

            // if a action was specified, add the callback
            // to the completed event of the storyboard
            if (action != null)
                sb.Completed += (sender, e) => action();

            // animate
            sb.Begin();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the storyboard for showing the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="duration">The duration.</param>
        /// <returns>The storyboard animating the opacity and visibility.</returns>
        private static Storyboard CreateShowStoryboard(UIElement element, TimeSpan duration)
        {
            // create the storyboard
            var sb = new Storyboard();

            // animate the opacity
            var opacityAnimation = new DoubleAnimation { To = 1, Duration = duration };

            // No From is set, so the fade starts from the current opacity. An element already
            // partly visible fades on from there.
            Storyboard.SetTarget(opacityAnimation, element);
            Storyboard.SetTargetProperty(opacityAnimation, "Opacity");
            sb.Children.Add(opacityAnimation);

            // set the visibility
            var visibilityAnimationCollection = new ObjectAnimationUsingKeyFrames();
            // Visible at time zero, so the element is shown for the whole fade-in. Otherwise a
            // collapsed element would fade in unseen.
            visibilityAnimationCollection.KeyFrames.Add(new DiscreteObjectKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0)), Value = Visibility.Visible });

            Storyboard.SetTarget(visibilityAnimationCollection, element);
            Storyboard.SetTargetProperty(visibilityAnimationCollection, "Visibility");
            sb.Children.Add(visibilityAnimationCollection);

            // return the storyboard
            return sb;
        }

        /// <summary>
        /// Creates the storyboard for hiding the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="duration">The duration.</param>
        /// <returns>The storyboard animating the opacity and visibility.</returns>
        private static Storyboard CreateHideStoryboard(UIElement element, TimeSpan duration)
        {
            // create the storyboard
            var sb = new Storyboard();

            // animate the opacity
            var opacityAnimation = new DoubleAnimation { To = 0, Duration = duration };

            // The fade starts from the current opacity. Storyboards hold their end values, so
            // opacity stays at 0 afterward.
            Storyboard.SetTarget(opacityAnimation, element);
            Storyboard.SetTargetProperty(opacityAnimation, "Opacity");
            sb.Children.Add(opacityAnimation);

            // set the visibility
            var visibilityAnimationCollection = new ObjectAnimationUsingKeyFrames();
            // Collapsed only at the end of the duration, so the fade-out stays visible. After that
            // the element no longer takes layout space.
            visibilityAnimationCollection.KeyFrames.Add(new DiscreteObjectKeyFrame { KeyTime = KeyTime.FromTimeSpan(duration), Value = Visibility.Collapsed });

            Storyboard.SetTarget(visibilityAnimationCollection, element);
            Storyboard.SetTargetProperty(visibilityAnimationCollection, "Visibility");
            sb.Children.Add(visibilityAnimationCollection);

            // return the storyboard
            return sb;
        }

        #endregion
    }
}
