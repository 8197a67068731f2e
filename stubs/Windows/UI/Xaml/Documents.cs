// Stand-in of the Windows Runtime (not on these machines): text elements and the XAML markup attributes.
using System;

namespace Windows.UI.Xaml.Documents
{
    public partial class TextElement : DependencyObject
    {
    }

    public partial class Inline : TextElement
    {
    }

    public sealed partial class Run : Inline
    {
        public string Text { get; set; }
    }
}

namespace Windows.UI.Xaml.Markup
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed partial class ContentPropertyAttribute : Attribute
    {
        public string Name;
    }
}
