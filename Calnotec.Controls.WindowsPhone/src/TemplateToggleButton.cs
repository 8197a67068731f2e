/*
 * A toggle button whose content is shown through one of two data templates, one for the checked
 * state and one for the unchecked state. The choice is made when the control template is applied
 * and again after each toggle, using the same test in both places.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Calnotec.Controls
{
    public class TemplateToggleButton : ToggleButton
    {
        public static readonly DependencyProperty CheckedDataTemplateProperty = DependencyProperty.Register(
            "CheckedDataTemplate", typeof (DataTemplate), typeof (TemplateToggleButton), new PropertyMetadata(default(DataTemplate)));
    
        public static readonly DependencyProperty UnCheckedDataTemplateProperty = DependencyProperty.Register(
            "UnCheckedDataTemplate", typeof (DataTemplate), typeof (TemplateToggleButton), new PropertyMetadata(default(DataTemplate)));


        public TemplateToggleButton()
        {
            DefaultStyleKey = typeof (TemplateToggleButton);
        }

        public DataTemplate CheckedDataTemplate
        {
            get { return (DataTemplate) GetValue(CheckedDataTemplateProperty); }
            set { SetValue(CheckedDataTemplateProperty, value); }
        }

        public DataTemplate UnCheckedDataTemplate
        {
            get { return (DataTemplate) GetValue(UnCheckedDataTemplateProperty); }
            set { SetValue(UnCheckedDataTemplateProperty, value); }
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // An indeterminate (null) IsChecked counts as unchecked, so UnCheckedDataTemplate is
            // used for it.
            if (IsChecked != null && IsChecked.Value)
            {
                ContentTemplate = CheckedDataTemplate;
            }
            else
            {
                ContentTemplate = UnCheckedDataTemplate;
            }
        }

        protected override void OnToggle()
        {
            // base.OnToggle runs first so that IsChecked already holds the new state when the
            // template is chosen.
            base.OnToggle();

            if (IsChecked != null && IsChecked.Value)
            {
                ContentTemplate = CheckedDataTemplate;
            }
            else
            {
                ContentTemplate = UnCheckedDataTemplate;
            }
        }
    }
}
