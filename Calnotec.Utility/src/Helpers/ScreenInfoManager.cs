/*
 * Gives fixed app bar heights and sizes worked out from the current window width, read again on
 * every access.
 */
using Windows.UI.Xaml;

namespace Calnotec.Utility.Helpers
{
    public class ScreenInfoManager
    {
        public double MinAppBar
        {
            get { return 25; }
        }

        public double AppBar
        {
            get { return 58; }
        }

        public double ScreenWidth
        {
            get { return Window.Current.Bounds.Width; }
        }

        public double MidScreenWidth
        {
            // A 480-wide window gives 238, half its width less two.
            get { return Window.Current.Bounds.Width / 2 - 2; }
        }

        public double AdWidth
        {
            get { return Window.Current.Bounds.Width; }
        }

        public double AdHeight
        {
            // A 480-wide window gives an ad height of 80.
            get { return Window.Current.Bounds.Width / 6; }
        }
    }
}
