/*
 * Backs a user control that shows an image, with a placeholder Uri and an image size, and drives a
 * rotation storyboard named EllipseRotateStoryboard from two bool properties. Setting IsAnimate to
 * true begins the storyboard and setting it to false pauses it; setting IsStop to true stops it.
 * The change callbacks run only when a value actually changes, so setting the same value twice has
 * no second effect. IsStop has to go back to false before another true can stop the storyboard
 * again.
 */
using System;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Telrotec.Controls
{
    public sealed partial class PlayAlbumn : UserControl
    {
        /// <summary>
        /// Kept as a string, unlike PlaceholdImageSource, which is a Uri; the code here does no
        /// conversion between them.
        /// </summary>
        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public Uri PlaceholdImageSource
        {
            get
            {
                return (Uri) GetValue(PlaceholdImageSourceProperty);
            }
            set
            {
                SetValue(PlaceholdImageSourceProperty, value);
            }
        }

        private static void IsAnimatePropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var source = (PlayAlbumn)dependencyObject;
            // Both branches act on the same storyboard, so switching IsAnimate to false and then
            // back to true moves it from paused to running.
            if (source.IsAnimate)
            {
                source.EllipseRotateStoryboard.Begin();
            }
            else
            {
                source.EllipseRotateStoryboard.Pause();
            }
        }

        private static void IsStopPropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var source = (PlayAlbumn)dependencyObject;
            // A change to false is ignored, so clearing IsStop restarts nothing; only IsAnimate
            // can run the storyboard again.
            if (source.IsStop)
            {
                source.EllipseRotateStoryboard.Stop();
            }
        }

        public bool IsStop
        {
            get { return (bool)GetValue(IsStopProperty); }
            set { SetValue(IsStopProperty, value); }
        }

        public bool IsAnimate
        {
            get { return (bool)GetValue(IsAnimateProperty); }
            set { SetValue(IsAnimateProperty, value); }
        }

        public PlayAlbumn()
        {
            // Builds the elements declared in the XAML, including the EllipseRotateStoryboard that
            // the callbacks use.
            InitializeComponent();
        }

        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(string), typeof(PlayAlbumn), new PropertyMetadata(null));
        public static readonly DependencyProperty PlaceholdImageSourceProperty = DependencyProperty.Register("PlaceholdImageSource", typeof(Uri), typeof(PlayAlbumn), new PropertyMetadata(null));
        public static readonly DependencyProperty IsAnimateProperty = DependencyProperty.Register("IsAnimate", typeof(bool), typeof(PlayAlbumn), new PropertyMetadata(false, IsAnimatePropertyChangedCallback));
        public static readonly DependencyProperty IsStopProperty = DependencyProperty.Register("IsStop", typeof(bool), typeof(PlayAlbumn), new PropertyMetadata(false, IsStopPropertyChangedCallback));
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(PlayAlbumn), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(double), typeof(PlayAlbumn), new PropertyMetadata(0.0));
        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

    }
}
