/*
 * Shows short self-dismissing messages in new Popup instances. Show builds a full-width banner
 * that slides down from the top, and ShowExitConfirm builds a rounded box near the bottom that
 * fades in and out. Both paths first collapse the content of the previous popup held in
 * currentPopup, replace it with the new one, and hand the new one to SlideShow or FadeShow. Each
 * of those helpers builds a single Storyboard that animates the child and also opens and later
 * closes the popup through its IsOpen property, so no caller sets IsOpen directly. The optional
 * callback runs when that storyboard completes.
 */
using System;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace Calnotec.Utility.Helpers
{
    public class ToastManager
    {
        /// <summary>
        /// Default banner height in layout units. It is also the distance the banner starts above
        /// its resting spot and the minimum height of the popup child.
        /// </summary>
        private const double TOAST_HEIGHT = 50;

        /// <summary>
        /// Holds the most recently shown popup. Each Show or ShowExitConfirm call replaces it, so
        /// only the latest popup can be hidden by the next call.
        /// </summary>
        private static Popup currentPopup;

        /// <summary>
        /// Both theme lookups must resolve to SolidColorBrush objects, because their Color values
        /// are read below.
        /// </summary>
        public static void Show(string text, Action action = null)
        {
            var foregroundBrush = (SolidColorBrush)Application.Current.Resources.ThemeDictionaries["PhoneForegroundBrush"];
            var backgroundBrush = (SolidColorBrush)Application.Current.Resources.ThemeDictionaries["PhoneBackgroundBrush"];

            // Keeps the foreground RGB but sets alpha to 230 of 255, about 90% opaque; a white
            // foreground gives (230, 255, 255, 255).
            var backgroundAlphaBrush = new SolidColorBrush(Color.FromArgb(230, foregroundBrush.Color.R, foregroundBrush.Color.G,
                foregroundBrush.Color.B));

            // The other overload takes foreground first and background second, so the theme
            // background becomes the text color and the translucent foreground becomes the fill,
            // giving inverted theme colors.
            Show(text, backgroundBrush, backgroundAlphaBrush, action, TOAST_HEIGHT);
        }

        /// <summary>
        /// Builds a banner as wide as the window at call time, with wrapped text and 20-unit
        /// margins (10 at the bottom), then animates it with SlideShow. complete runs once the
        /// 3-second storyboard finishes; height sets both the slide distance and the banner's
        /// minimum height.
        /// </summary>
        public static void Show(string text, Brush foregroundBrush, Brush backgroundBrush, Action complete = null, double height = TOAST_HEIGHT)
        {
            // The previous popup is not closed here. Its content is only collapsed so it vanishes
            // at once, while its own storyboard keeps running and sets its IsOpen to false when it
            // ends. On the first call currentPopup is null and this step is skipped.
            if (currentPopup != null)
            {
                if (currentPopup.IsOpen)
                {
                    currentPopup.Child.Visibility = Visibility.Collapsed;
                }
            }

            currentPopup = new Popup
            {
                Child = new Border
                {
                    Width = Window.Current.Bounds.Width,
                    Background = backgroundBrush,
                    Child = new TextBlock
                    {
                        Text = text,
                        TextWrapping = TextWrapping.Wrap,
                        Foreground = foregroundBrush,
                        FontSize = (double)Application.Current.Resources["TextStyleLargeFontSize"],
                        Margin = new Thickness(20, 20, 20, 10)
                    }
                }
            };

            SlideShow(currentPopup, complete, height);
        }

        /// <summary>
        /// Chooses between two 230-alpha brushes by mode: in night mode white text on a black box,
        /// otherwise black text on a white box. The message text is fixed.
        /// </summary>
        public static void ShowExitConfirm(Action action, bool isNightMode)
        {
            SolidColorBrush lightBrush = new SolidColorBrush(Color.FromArgb(230, 255, 255, 255));

            SolidColorBrush darkBrush = new SolidColorBrush(Color.FromArgb(230, 0, 0, 0));

            if (isNightMode)
            {
                ShowExitConfirm("再按一次退出", lightBrush, darkBrush, action, TOAST_HEIGHT);
            }
            else
            {
                ShowExitConfirm("再按一次退出", darkBrush, lightBrush, action, TOAST_HEIGHT);
            }
        }

        /// <summary>
        /// Uses the same collapse-and-replace step as Show. Here the popup child is an unfilled
        /// Border the size of the window, holding a rounded box at least 180 units wide, centered
        /// horizontally and aligned to the bottom with a 150-unit bottom margin. FadeShow then
        /// animates it over 2 seconds.
        /// </summary>
        private static void ShowExitConfirm(string text, Brush foregroundBrush, Brush backgroundBrush, Action complete = null, double height = TOAST_HEIGHT)
        {
            if (currentPopup != null)
            {
                if (currentPopup.IsOpen)
                {
                    currentPopup.Child.Visibility = Visibility.Collapsed;
                }
            }

            currentPopup = new Popup
            {
                Child = new Border
                {
                    Height = Window.Current.Bounds.Height,
                    Width = Window.Current.Bounds.Width,
                    Child = new Border
                    {
                        VerticalAlignment = VerticalAlignment.Bottom,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Margin = new Thickness(0, 0, 0, 150),
                        CornerRadius = new CornerRadius(5),

                        MinWidth = 180,
                        Background = backgroundBrush,
                        Child = new TextBlock
                        {
                            Text = text,
                            TextWrapping = TextWrapping.Wrap,
                            Foreground = foregroundBrush,
                            FontSize = (double)Application.Current.Resources["TextStyleLargeFontSize"],
                            VerticalAlignment = VerticalAlignment.Center,//居中
                            HorizontalAlignment = HorizontalAlignment.Center,//居中
                            Margin = new Thickness(20, 20, 20, 20)
                        }
                    }

                }
            };

            FadeShow(currentPopup, complete, height);
        }

        /// <summary>
        /// Runs a 3-second storyboard on the popup, with the child starting shifted up by height. A
        /// CompositeTransform is created only when the child does not already carry one, since the
        /// TranslateY property path below needs that type.
        /// </summary>
        private static void SlideShow(Popup popup, Action complete = null, double height = TOAST_HEIGHT)
        {
            if (!(popup.Child.RenderTransform is CompositeTransform))
            {
                popup.Child.RenderTransform = new CompositeTransform();
            }
            ((CompositeTransform)popup.Child.RenderTransform).TranslateY = -height;

            var child = popup.Child as FrameworkElement;
            // The child must be a FrameworkElement. A plain UIElement makes child null, and this line
            // throws.
            child.MinHeight = height;

            // All three animations share this storyboard, so it completes at 3 s, the end of the
            // longest keyframe set, and complete runs only then.
            var sb = new Storyboard { AutoReverse = false };

            var opacityAnimation = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTarget(opacityAnimation, popup.Child);
            Storyboard.SetTargetProperty(opacityAnimation, "(UIElement.Opacity)");
            sb.Children.Add(opacityAnimation);

            // Opacity animates from the child's current value: it reaches 1 at 0.5 s, eases to
            // 0.995 by 2.4 s, then falls linearly to 0.1 at 3.0 s, the moment the popup closes.
            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(.5),
                Value = 1,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            });
            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(2.4),
                Value = 0.995,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseIn }
            });
            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(3.0),
                Value = 0.1
            });

            var translateYAnimation = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTarget(translateYAnimation, popup.Child);
            Storyboard.SetTargetProperty(translateYAnimation, "(UIElement.RenderTransform).(CompositeTransform.TranslateY)");
            sb.Children.Add(translateYAnimation);

            // With height 50, TranslateY goes from -50 to 0 by 0.5 s with ease-out, so the banner
            // slides down into view. It stays at 0 until 2.4 s, then eases back to -50 by 3.0 s.
            translateYAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(.5),
                Value = 0,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            });
            translateYAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(2.4),
                Value = 0,
            });
            translateYAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(3d),
                Value = -height,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseIn }
            });

            // Discrete keyframes drive IsOpen: true at 0 s opens the popup as soon as Begin runs,
            // and false at 3 s closes it, so the popup closes itself without any timer.
            var isOpenAnimation = new ObjectAnimationUsingKeyFrames();
            Storyboard.SetTarget(isOpenAnimation, popup);
            Storyboard.SetTargetProperty(isOpenAnimation, "(Popup.IsOpen)");
            isOpenAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(0),
                Value = true
            });
            isOpenAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(3),
                Value = false
            });

            sb.Children.Add(isOpenAnimation);


            if (complete != null)
            {
                sb.Completed += (s, e) => complete();
            }

            sb.Begin();
        }


        /// <summary>
        /// Fade variant with a 2-second storyboard. It sets the same -height TranslateY as
        /// SlideShow, but nothing animates it back, so the whole window-sized child stays shifted
        /// up. With the default 50, the box's bottom edge sits 150 + 50 = 200 units above the
        /// window bottom.
        /// </summary>
        private static void FadeShow(Popup popup, Action complete = null, double height = TOAST_HEIGHT)
        {
            if (!(popup.Child.RenderTransform is CompositeTransform))
            {
                popup.Child.RenderTransform = new CompositeTransform();
            }
            ((CompositeTransform)popup.Child.RenderTransform).TranslateY = -height;

            var child = popup.Child as FrameworkElement;
            child.MinHeight = height;

            var sb = new Storyboard { AutoReverse = false };

            var opacityAnimation = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTarget(opacityAnimation, popup.Child);
            Storyboard.SetTargetProperty(opacityAnimation, "(UIElement.Opacity)");
            sb.Children.Add(opacityAnimation);


            // Opacity is 0 at 0 s, 1 at 0.5 s, holds until 1.5 s, and reaches 0 at 2.0 s. The
            // explicit keyframe at time zero makes the fade start from invisible, whatever the
            // child's opacity was.
            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(.0),
                Value = .0,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            });

            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(.5),
                Value = 1.0,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            });
            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(1.5),
                Value = 1.0,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseIn }
            });
            opacityAnimation.KeyFrames.Add(new EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(2.00),
                Value = 0.0
            });

            // Opens the popup at 0 s and closes it at 2.0 s, matching the end of the fade-out, so
            // the box is already invisible when it is removed.
            var isOpenAnimation = new ObjectAnimationUsingKeyFrames();
            Storyboard.SetTarget(isOpenAnimation, popup);
            Storyboard.SetTargetProperty(isOpenAnimation, "(Popup.IsOpen)");
            isOpenAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(0),
                Value = true
            });
            isOpenAnimation.KeyFrames.Add(new DiscreteObjectKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(2.00),
                Value = false
            });

            sb.Children.Add(isOpenAnimation);

            // Completed fires after the 2-second storyboard ends, which is after the popup has
            // been closed.
            if (complete != null)
            {
                sb.Completed += (s, e) => complete();
            }

            sb.Begin();
        }
    }
}
