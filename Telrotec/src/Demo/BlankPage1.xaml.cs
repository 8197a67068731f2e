using System;
using Caliburn.Micro;
using Telrotec.Common;
using Telrotec.Demo.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;

namespace Telrotec.Demo
{
    /// <summary>
    /// 可用于自身或导航至 Frame 内部的空白页。
    /// </summary>
    public sealed partial class BlankPage1 : PageBase
    {
        public BlankPage1()
        {
            this.InitializeComponent();
            DataContext = new BlankPage1ViewModel();
            ViewModelBinder.Bind(DataContext, this, null);
        }

        private void Image_OnImageOpened(object sender, RoutedEventArgs e)
        {
            var image = (Image)sender;
            // Assumes the Image sits directly in a ScrollViewer, as in the XAML.
            var scrollViewer = (ScrollViewer)image.Parent;
            var bitmap = image.Source as BitmapImage;
            if (bitmap != null)
            {
                scrollViewer.MinZoomFactor = 1;
                // An image narrower than the window keeps its pixel width and may zoom to 2.5x.
                if (bitmap.PixelWidth < Window.Current.Bounds.Width)
                {
                    image.Width = bitmap.PixelWidth;
                    scrollViewer.MaxZoomFactor = 2.5f;
                }
                else
                {
                    image.Width = Window.Current.Bounds.Width;
                    // A wider image is fitted to the window, and zoom is scaled so it can reach
                    // 2.5x its pixel size; e.g. 1200 px in a 400 px window gives 7.5.
                    scrollViewer.MaxZoomFactor =(float)((bitmap.PixelWidth*2.5f)/Window.Current.Bounds.Width);
                }
            }
        }

    }
}
