/*
 * Extends ToggleButton with two image Uris, one for the checked state and one for the unchecked
 * state, plus an image width and height, all as dependency properties that styles and bindings can
 * set. The class itself never switches between the two Uris. Any choice of image by IsChecked has
 * to come from the style or template it is given.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;

namespace Telrotec.Controls
{
    public class ImageToggleButton : ToggleButton
    {
        public static readonly DependencyProperty UncheckedImageUriProperty = DependencyProperty.Register("UncheckedImageUri", typeof(Uri), typeof(ImageToggleButton), new PropertyMetadata(null));
        public static readonly DependencyProperty CheckedImageUriProperty = DependencyProperty.Register("CheckedImageUri", typeof(Uri), typeof(ImageToggleButton), new PropertyMetadata(null));
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(ImageToggleButton), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(double), typeof(ImageToggleButton), new PropertyMetadata(0.0));

        public ImageToggleButton()
        {
            // Points the default-style lookup at this type, so the control picks up the style
            // keyed ImageToggleButton instead of the ToggleButton one.
            DefaultStyleKey = typeof(ImageToggleButton);
        }

        public Uri CheckedImageUri
        {
            get { return (Uri)GetValue(CheckedImageUriProperty); }
            set { SetValue(CheckedImageUriProperty, value); }
        }

        public Uri UncheckedImageUri
        {
            get { return (Uri)GetValue(UncheckedImageUriProperty); }
            set { SetValue(UncheckedImageUriProperty, value); }
        }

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
