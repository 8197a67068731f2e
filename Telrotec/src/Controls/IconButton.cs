/*
 * Extends Button with three dependency properties, an icon Uri and its width and height, that
 * styles and bindings can set. Nothing in the class reads them, so how they appear depends on the
 * template its style supplies.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace Telrotec.Controls
{
    public class IconButton : Button
    {
        public static readonly DependencyProperty IconUriProperty = DependencyProperty.Register("IconUri", typeof(Uri), typeof(IconButton), new PropertyMetadata(null));
        /// <summary>
        /// The default is written 0.0 because the metadata default must be a boxed double; a boxed
        /// int 0 would not match the property type, and registration would fail.
        /// </summary>
        public static readonly DependencyProperty IconWidthProperty = DependencyProperty.Register("IconWidth", typeof(double), typeof(IconButton), new PropertyMetadata(0.0));
        public static readonly DependencyProperty IconHeightProperty = DependencyProperty.Register("IconHeight", typeof(double), typeof(IconButton), new PropertyMetadata(0.0));

        public IconButton()
        {
            DefaultStyleKey = typeof(IconButton);
        }

        public Uri IconUri
        {
            get { return (Uri)GetValue(IconUriProperty); }
            set { SetValue(IconUriProperty, value); }
        }

        public double IconWidth
        {
            get { return (double)GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }

        public double IconHeight
        {
            get { return (double)GetValue(IconHeightProperty); }
            set { SetValue(IconHeightProperty, value); }
        }

    }
}
