// Stand-in of the Windows Runtime (not on these machines): buttons. A toggle button's IsChecked raises
// Checked or Unchecked when it changes, as on the phone.
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls.Primitives
{
    public partial class ButtonBase : ContentControl
    {
    }

    public partial class ToggleButton : ButtonBase
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleButton), new PropertyMetadata(false, OnIsCheckedChanged));

        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        protected virtual void OnToggle()
        {
            IsChecked = IsChecked != true;
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (ToggleButton)d;
            var value = (bool?)e.NewValue;
            // A null value raises Unchecked here; the Windows Runtime raises Indeterminate for
            // null.
            var handler = value == true ? button.Checked : button.Unchecked;
            if (handler != null)
            {
                handler(button, new RoutedEventArgs { OriginalSource = button });
            }
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public partial class Button : ButtonBase
    {
    }

    public partial class RadioButton : ToggleButton
    {
    }
}
