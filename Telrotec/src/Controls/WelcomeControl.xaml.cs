/*
 * A full-window welcome overlay. The constructor sizes it to the current window bounds. Show
 * places it in a newly opened Popup and runs the title-text and logo animations together. The
 * AnimateOut completion handler hides the overlay and closes that popup.
 */
using System;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Brain.Animate;

namespace Telrotec.Controls
{
    public sealed partial class WelcomeControl 
    {
        private Popup popup;

        public WelcomeControl()
        {
            this.InitializeComponent();
            

            Width = Window.Current.Bounds.Width;
            Height = Window.Current.Bounds.Height;
        }

        public async Task Show()
        {
            var popup = new Popup();
            popup.Child = this;
            popup.IsOpen = true;
            this.popup = popup;
            
            await Task.Delay(100);
            AniTitle.Text = "阅读，聆听，写作";
            await Task.WhenAll(AniTitle.AnimateText(new FadeInUpAnimation(), 0.15), AniLogo.AnimateAsync(new FlipAnimation()));
        }

        private void AnimateOut_OnCompleted(object sender, object e)
        {
            this.Visibility = Visibility.Collapsed;
            // Show must have run first, because the popup field is only assigned there.
            popup.IsOpen = false;
        }
    }
}
