/*
 * A Button that displays one of two data templates depending on IsChecked. Nothing here changes
 * IsChecked on click, so the owner sets it. ContentTemplate is chosen when the template is applied
 * and again each time IsChecked changes.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Calnotec.Controls
{
    public class ManualToggleButton : Button
    {
        public ManualToggleButton()
        {
            // Makes the default style lookup key on this type instead of Button.
            DefaultStyleKey = typeof(ManualToggleButton);
        }

        /// <summary>
        /// Only IsChecked has a change callback. Assigning CheckedTemplate or UncheckedTemplate
        /// alone does not refresh ContentTemplate until IsChecked changes or the template is
        /// applied again.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(ManualToggleButton),
            new PropertyMetadata(false, PropertyChangedCallback));

        public static readonly DependencyProperty CheckedTemplateProperty = DependencyProperty.Register("CheckedTemplate", typeof(DataTemplate), typeof(ManualToggleButton),
            new PropertyMetadata(null));

        public static readonly DependencyProperty UncheckedTemplateProperty = DependencyProperty.Register("UncheckedTemplate", typeof(DataTemplate), typeof(ManualToggleButton),
            new PropertyMetadata(null));

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The callback does not fire for the default false value, so the starting template is
            // applied here.
            ContentTemplate = IsChecked ? CheckedTemplate : UncheckedTemplate;
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public DataTemplate CheckedTemplate
        {
            get { return (DataTemplate)GetValue(CheckedTemplateProperty); }
            set { SetValue(CheckedTemplateProperty, value);  }
        }

        public DataTemplate UncheckedTemplate
        {
            get { return (DataTemplate)GetValue(UncheckedTemplateProperty); }
            set { SetValue(UncheckedTemplateProperty, value); }
        }

        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs
        dependencyPropertyChangedEventArgs)
        {
            // The callback is static, so the affected instance comes from the sender argument.
            var manualToggleButton = (ManualToggleButton)dependencyObject;
            manualToggleButton.ContentTemplate = manualToggleButton.IsChecked ? manualToggleButton.CheckedTemplate : manualToggleButton.UncheckedTemplate;
        }
    }
}
