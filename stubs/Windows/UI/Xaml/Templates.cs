// Stand-in of the Windows Runtime (not on these machines): templates, styles keys and template
// selectors. XAML is not interpreted here, so a template creates no content and no control template is
// ever applied (ApplyTemplate answers false and OnApplyTemplate is not called).
namespace Windows.UI.Xaml
{
    public partial class FrameworkTemplate : DependencyObject
    {
    }

    public partial class DataTemplate : FrameworkTemplate
    {
        /// <summary>Template markup is for the phone only: there is no content to create from it.</summary>
        public DependencyObject LoadContent()
        {
            return null;
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public partial class DataTemplateSelector
    {
        public DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return SelectTemplateCore(item, container);
        }

        protected virtual DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            return null;
        }

        protected virtual DataTemplate SelectTemplateCore(object item)
        {
            return null;
        }
    }

    public partial class Control
    {
        public object DefaultStyleKey { get; set; }

        public bool ApplyTemplate()
        {
            return false;
        }
    }

    public partial class ContentControl
    {
        public DataTemplate ContentTemplate { get; set; }
    }
}
