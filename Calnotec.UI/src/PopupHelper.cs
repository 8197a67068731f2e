/*
 * Shows overlay popups over the current page: ShowDialog wraps a view in a dimmed full-page Border
 * inside a new Popup and returns a WindowManager for it, while ShowMask and HideMask manage one
 * shared loading mask with a progress ring and text. Both find the page through
 * Window.Current.Content, size the overlay to the page's current ActualWidth and ActualHeight, and
 * turn an opacity in 0..1 into the alpha of a black background. While open, both take over the
 * hardware back button through the INavigationService BackPressed event and change the page's
 * bottom app bar until the popup closes.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI;
using Calnotec.Utility.Helpers;
using Windows.Phone.UI.Input;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Caliburn.Micro;

namespace Calnotec.UI.Utility
{
    public class PopupHelper
    {
        /// <summary>
        /// Holds the most recent mask; ShowMask replaces it and HideMask closes it, so only one
        /// mask is tracked at a time.
        /// </summary>
        static Popup maskPopup;
        /// <summary>
        /// 弹出View
        /// </summary>
        public static IWindowManager ShowDialog(FrameworkElement view,IPopupAnimator popupAnimator, bool isTapClose = true, bool isHandleBackButton = false,double opacity=0d,bool isHideAppbar=false)
        {

            var navigationService = IoC.Get<INavigationService>();
            // The window content must be a Frame; a Frame that shows no page is rejected by the
            // check below.
            var frame = (Frame)Window.Current.Content;
            var page = (Page)frame.Content;
            if(page==null)
            {
                throw new ArgumentNullException("当前页面为空");
            }

            // Maps opacity 0..1 to alpha 0..255 with rounding, e.g. 0.8 gives 204; values that
            // round outside the byte range throw OverflowException.
            var mask = Convert.ToByte(opacity * 255);

            // Nothing in this method makes the view visible again, so it shows only if
            // popupAnimator.Enter or the view itself does so.
            view.Opacity = 0;
            view.Visibility = Visibility.Collapsed;
            //创建Popup与蒙层
            var popup = new Popup();
            // The host matches the page size at this moment and is not resized if the page changes
            // later.
            var host = new Border
            {
                Width = page.ActualWidth,
                Height = page.ActualHeight,
                Background = new SolidColorBrush(Color.FromArgb(mask, 0, 0, 0)),
                Child = view
            };
            host.Tag = new PopupHost(host, view, popupAnimator, popup); 
            popup.Child = host;
            //处理物理按键返回逻辑
            var popupBackPressed = new EventHandler<BackPressedEventArgs>((s, e) =>
            {
                // Back is always consumed while the dialog is open; isHandleBackButton true
                // swallows the press without closing, false closes the dialog through the exit
                // animation.
                e.Handled = true;
                if (isHandleBackButton == false)
                {
                    (view as IWindowHandler)?.OnClose();
                    popupAnimator.Exit(host, view, () => { popup.IsOpen = false; });
                }
            });

            // Subscribing on Opened and unsubscribing on Closed ties the back handler to the
            // popup's lifetime, whichever path closes it.
            popup.Opened += (s, e) =>
            {
                navigationService.BackPressed += popupBackPressed;
                popupAnimator.Enter(host, view);
            };

            popup.Closed += (s, e) =>
            {
                // Undoes the app bar change made before opening, using the same isHideAppbar
                // choice.
                if (page.BottomAppBar != null)
                {
                    if (isHideAppbar)
                    {
                        page.BottomAppBar.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        page.BottomAppBar.IsEnabled = true;
                    }
                }
                navigationService.BackPressed -= popupBackPressed;
            };

            //注册空白处点击事件
            if (isTapClose)
            {
                host.Tapped += (s, e) =>
                {
                    // Only taps on the dimmed area itself close the dialog; taps that start inside
                    // the view have a different OriginalSource.
                    if (e.OriginalSource == host)
                    {
                        (view as IWindowHandler)?.OnClose();
                        popupAnimator.Exit(host, view, () => { popup.IsOpen = false; });
                    }
                };
            }
            // Hides the app bar when isHideAppbar is set, otherwise leaves it visible but disabled
            // so it cannot act on the page under the dialog.
            if (page.BottomAppBar != null)
            {
                if (isHideAppbar)
                {
                    page.BottomAppBar.Visibility = Visibility.Collapsed;
                }
                else
                {
                    page.BottomAppBar.IsEnabled = false;
                }
            }
            popup.IsOpen = true;


            // Views implementing IWindowHandler get the same manager that is returned to the
            // caller.
            var windowManager = new WindowManager(host, view, popup, popupAnimator);
            var h = view as IWindowHandler;
            if (h != null)
            {
                h.WindowManager = windowManager;
            }

            return windowManager;
        }


        /// <summary>
        /// 等待弹窗，需要手动关闭
        /// </summary>
        public static void ShowMask(string text, Action closeAction = null, bool isHandleBackButton = false,double opacity=0.8)
        {
            // Closes any earlier mask and drops both back handlers before this one starts.
            HideMask();

            var frame = (Frame)Window.Current.Content;
            var page = (Page)frame.Content;
            if (page == null)
            {
                throw new ArgumentNullException("当前页面为空");
            }

            var mask = Convert.ToByte(opacity * 255);

            var sp = new StackPanel()
            {
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Stretch,
            };
            sp.Children.Add(new ProgressRing() { IsActive = true, Background = null });
            sp.Children.Add(new TextBlock()
            {
                Text = text,
                Foreground = new SolidColorBrush(Windows.UI.Colors.White),
                TextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 10, 0, 10),
                FontSize = (double)Application.Current.Resources["TextStyleLargeFontSize"]
            });
            var host = new Border
            {
                Width = page.ActualWidth,
                Height = page.ActualHeight,
                Opacity = 0,
                Visibility = Visibility.Collapsed,
                Background = new SolidColorBrush(Color.FromArgb(mask, 0, 0, 0)),
                Child = sp
            };
            maskPopup = new Popup()
            {
                Child = host,
                IsLightDismissEnabled = false
            };
            // Hides the bottom app bar for as long as the mask is up.
            maskPopup.Opened += (s, e) =>
            {
                if (page.BottomAppBar != null)
                {
                    page.BottomAppBar.Visibility = Visibility.Collapsed;
                    page.BottomAppBar.Focus(FocusState.Programmatic);
                }
            };
            maskPopup.Closed += (s, e) =>
            {
                // A mask that closes after a newer one opened leaves the app bar to the newer one.
                if (page.BottomAppBar != null && s == maskPopup)
                {
                    page.BottomAppBar.Visibility = Visibility.Visible;
                }
                // closeAction runs on every close of this popup, including one caused by a later
                // ShowMask calling HideMask.
                if (closeAction != null)
                {
                    closeAction();
                }
            };
            var navigationService = IoC.Get<INavigationService>();
            // Removing before adding keeps the handler from being subscribed twice; with
            // isHandleBackButton the press is swallowed and the mask stays, otherwise back hides
            // the mask.
            if (isHandleBackButton)
            {
                navigationService.BackPressed -= MaskBackPressedHandled;
                navigationService.BackPressed += MaskBackPressedHandled;
            }
            else
            {
                navigationService.BackPressed -= MaskBackPressed;
                navigationService.BackPressed += MaskBackPressed;
            }
            maskPopup.IsOpen = true;

            // The host was created with Opacity 0 and collapsed and is passed here for a 0.3
            // second fade-in.
            AnimationHelper.FadeIn(host, TimeSpan.FromSeconds(0.3), () => { });
        }

        private static void MaskBackPressed(object sender, BackPressedEventArgs e)
        {
            HideMask();
            e.Handled = true;
        }

        private static void MaskBackPressedHandled(object sender, BackPressedEventArgs e)
        {
            e.Handled = true;
        }

        public static void HideMask()
        {
            if (maskPopup != null && maskPopup.IsOpen)
            {
                // The local copy lets the fade-out callback close this popup even if a new
                // ShowMask reassigns maskPopup before the 0.3 seconds pass.
                var popup = maskPopup;
                AnimationHelper.FadeOut(popup.Child, TimeSpan.FromSeconds(0.3), () =>
                {
                    popup.IsOpen = false;
                });
            }
            // Both back handlers are removed even when no mask is open.
            var navigationService = IoC.Get<INavigationService>();
            navigationService.BackPressed -= MaskBackPressed;
            navigationService.BackPressed -= MaskBackPressedHandled;

        }

    }
}
